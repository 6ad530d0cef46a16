/*
 * XORs each character of a string with an integer key, and answers only callers from its own
 * assembly; any other caller gets null.
 */
using System.Text;

internal sealed class Module1
{
    public static string SERT(string value, int key)
    {
        if (System.Reflection.Assembly.GetExecutingAssembly().FullName == System.Reflection.Assembly.GetCallingAssembly().FullName)
        {
            var stringBuilder = new StringBuilder();
            for (int index = 0; index < value.Length; index++)
            {
                // The unchecked char cast keeps only the low 16 bits of each XOR result.
                stringBuilder.Append(unchecked((char)(value[index] ^ key)));
            }
            return stringBuilder.ToString();
        }
        return null;
    }
}
