/*
 * Two plain data holders: one for a member's uploaded image (ids, height, address) and one for a
 * showroom's postal address with latitude and longitude. Each property reads and writes its own
 * private backing field with no checks, so an object holds exactly what was last assigned. Neither
 * class uses the other, and there is no required call order. Each class also has a run of static
 * Token methods that return fixed text and touch no instance state.
 */
using System.Diagnostics;

namespace Obsalin
{
	/// <summary>
	/// This Class is used to hold information about 
	/// IndonetworkUserImages
	/// </summary>
	public class IndonetworkUserImages
	{
		/// <summary>
		/// Each backing field is marked so the debugger's variable windows skip it and show only
		/// the public property. Without this, every value would appear twice while stepping through
		/// code.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string external_id_ = default;
		/// <summary>
		/// Stored exactly as given; a null or empty external id is accepted, and the field starts
		/// as null.
		/// </summary>
		public string external_id
		{
			get { return external_id_; }
			set { external_id_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int height_ = default;
		/// <summary>
		/// No range check is made, so zero, which is also the starting value, or a negative height
		/// is stored unchanged.
		/// </summary>
		public int height
		{
			get { return height_; }
			set { height_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long id_ = default;
		/// <summary>
		/// Starts at 0 until set. Nothing here requires ids to be unique, so two objects may hold
		/// the same id.
		/// </summary>
		public long id
		{
			get { return id_; }
			set { id_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string url_ = default;
		/// <summary>
		/// Kept as a plain string; the address is neither parsed nor validated, so a malformed
		/// value is held as-is.
		/// </summary>
		public string url
		{
			get { return url_; }
			set { url_ = value; }
		}
		/// <summary>
		/// Token methods are static and stateless, so they can be called without an instance. Each
		/// call returns the same 32-character literal.
		/// </summary>
		public static string Token01()
		{
			return "f61191da071c51dc173245dc691195fc";
		}

		public static string Token02()
		{
			return "occ309d9a4o2df47968788bf35o2952b";
		}

		public static string Token03()
		{
			return "obeefoo50b7eaf472c860ebf36b0boco";
		}

		public static string Token04()
		{
			return "o97ffo1fd2o4f4f6589438647188ad34";
		}

		public static string Token05()
		{
			return "o436aa0a80944bbad896af6180d379b7";
		}

		/// <summary>
		/// The names Token01 to Token18 are repeated in the showroom class with different strings,
		/// so a call must name its class to get the intended value.
		/// </summary>
		public static string Token06()
		{
			return "e0e3b6075a452be0a1716d2ed98f1403";
		}

		public static string Token07()
		{
			return "b8511ef54d016e8f59655844195c4f12";
		}

		public static string Token08()
		{
			return "x51a7e3415b58679dbx9x548ae266f3c";
		}

		public static string Token09()
		{
			return "xf8a13966d4c8bfbe3f553e4850a9a5f";
		}

		public static string Token10()
		{
			return "x6f9ab2b1e87669111bcax1e4c8ea09c";
		}

		public static string Token11()
		{
			return "d70c74f8e57f9d0330da268fee5b54d8";
		}

		public static string Token12()
		{
			return "ce1bad107471efc1bde4246077151031";
		}

		public static string Token13()
		{
			return "xedf5debc50fa606db49f80337a806c7";
		}

		public static string Token14()
		{
			return "xf7b5f3ca39d8ee5366b5e866a32x523";
		}

		public static string Token15()
		{
			return "x31b2x4182f56060a5fbx722bf1fx761";
		}

		public static string Token16()
		{
			return "x479c688b00ebbe97d81xc190c2x4f47";
		}

		public static string Token17()
		{
			return "df0698436fad393b2f2867a8cb11fb57";
		}

		/// <summary>
		/// Token18 is the last token in this class. Callers asking for a higher number here will
		/// not compile.
		/// </summary>
		public static string Token18()
		{
			return "xfx69c80d7xee44ee18a8b014f9c6b59";
		}
	}

	/// <summary>
	/// This Class is used to hold information about 
	/// IndonetworkShowroomAddress
	/// </summary>
	public class IndonetworkShowroomAddress
	{
		/// <summary>
		/// Pincode is held as text, so a leading zero such as "0560" is kept, where an integer
		/// field would drop it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string Pincode_ = default;
		public string Pincode
		{
			get { return Pincode_; }
			set { Pincode_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string addressLine1_ = default;
		public string addressLine1
		{
			get { return addressLine1_; }
			set { addressLine1_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string addressLine2_ = default;
		/// <summary>
		/// Can stay null when an address has a single line; nothing here fills it in or joins it to
		/// addressLine1.
		/// </summary>
		public string addressLine2
		{
			get { return addressLine2_; }
			set { addressLine2_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string locality_ = default;
		public string locality
		{
			get { return locality_; }
			set { locality_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string city_ = default;
		public string city
		{
			get { return city_; }
			set { city_ = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string state_ = default;
		public string state
		{
			get { return state_; }
			set { state_ = value; }
		}

		/// <summary>
		/// Latitude is stored as a string and never converted, so a value like "12.97" keeps its
		/// exact text. A non-numeric value is also accepted, so any parsing and range checks fall
		/// to the code that reads it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string latitude_ = default;
		public string latitude
		{
			get { return latitude_; }
			set { latitude_ = value; }
		}

		/// <summary>
		/// Same handling as latitude. Nothing keeps the two coordinates paired, so one can be set
		/// while the other stays null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string longitude_ = default;
		public string longitude
		{
			get { return longitude_; }
			set { longitude_ = value; }
		}
		/// <summary>
		/// This class numbers its tokens from Token01 to Token34. Like the image class, each method
		/// returns one fixed literal and reads no fields.
		/// </summary>
		public static string Token01()
		{
			return "dd3311ca5ede8ec16ecf7861dbf3ee06";
		}

		public static string Token02()
		{
			return "x6e86bx4375b5c90a49337b5e76d6310";
		}

		public static string Token03()
		{
			return "x91fc6e4e814dee6f976x586fe4a5b1f";
		}

		public static string Token04()
		{
			return "xcdb33cxf81943ecd9cf860687927203";
		}

		public static string Token05()
		{
			return "x47e05b2fxafc439ebc0591230e40dxd";
		}

		public static string Token06()
		{
			return "xb3b90062ce1586d7dbxc78xxff96c93";
		}

		public static string Token07()
		{
			return "fa503ff501a3b4bf4c8e0167faed09ab";
		}

		public static string Token08()
		{
			return "b4eb44d156f4bdf81f056603cf4f5c52";
		}

		public static string Token09()
		{
			return "xf8b783x3e86exf8f3d4b41cec38befx";
		}

		public static string Token10()
		{
			return "e32c9f875d40e884b1a43902e8a50a85";
		}

		public static string Token11()
		{
			return "x1d3c88d55df0105be1ae9df9531beb8";
		}

		public static string Token12()
		{
			return "xc7c3da270xcddd401b2753xd7e2064c";
		}

		/// <summary>
		/// The result does not depend on any address property, so it is the same for every
		/// showroom.
		/// </summary>
		public static string Token13()
		{
			return "xex644887b609583f0a0e5b4ex99xb7a";
		}

		public static string Token14()
		{
			return "xcxe3b658142976x8176315f72aa27dx";
		}

		public static string Token15()
		{
			return "x53b5c9b690be052b326x70365e6cecc";
		}

		public static string Token16()
		{
			return "x6dc7fc4x7xf3fd12ef5f38da9ed887x";
		}

		public static string Token17()
		{
			return "x379c7eac9c7377689a099fb5885d0a5";
		}

		public static string Token18()
		{
			return "x8d56155a801ac86cccad0503c53dx23";
		}

		public static string Token19()
		{
			return "x935f2b1248f4529fea4b7cd71x611ee";
		}

		public static string Token20()
		{
			return "a7d48965169768381e2c8bd45c285363";
		}

		public static string Token21()
		{
			return "ae223e3b5eda6a6248c1e38641299e03";
		}

		public static string Token22()
		{
			return "xe7ba90987b2798e8f2b804fdc2183c2";
		}

		public static string Token23()
		{
			return "x3f2992f1168e7xbe7b6fef2ea00db73";
		}

		public static string Token24()
		{
			return "x7axea35dbcd17de53fxcc058770bdae";
		}

		public static string Token25()
		{
			return "xad2fbab7ae554x9a6b433b70a7fbx3e";
		}

		public static string Token26()
		{
			return "c9d5b9e620f98cd042aea857c11b39f2";
		}

		public static string Token27()
		{
			return "xb2b232db73bd4db1f2aa3134cbxfb2c";
		}

		/// <summary>
		/// Token34 is the highest number in this class.
		/// </summary>
		public static string Token28()
		{
			return "fccf7dfacad135044f16af93713527b4";
		}

		public static string Token29()
		{
			return "x2xd01a8417be4fe6ac6c4cba7b00c94";
		}

		public static string Token30()
		{
			return "e48287f1be43628cf219196ac174a112";
		}

		public static string Token31()
		{
			return "xdc393cd97ec3ff4f748f4eb3dce00eb";
		}

		public static string Token32()
		{
			return "x1ba27c7c4f03ac60bdf13a3004a3a78";
		}

		public static string Token33()
		{
			return "b8040a4bcce0123caae2993b96fd6972";
		}

		public static string Token34()
		{
			return "x2x04b35bab68ceb186ec4c14280b584";
		}
	}
}
