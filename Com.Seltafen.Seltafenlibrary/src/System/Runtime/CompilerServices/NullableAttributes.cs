/*
 * Two attribute classes in the compiler's nullable-annotation namespace, each storing byte flags
 * passed to its constructor.
 */
namespace System.Runtime.CompilerServices {

	[global::System.AttributeUsage (
		global::System.AttributeTargets.Class |
		global::System.AttributeTargets.Event |
		global::System.AttributeTargets.Field |
		global::System.AttributeTargets.GenericParameter |
		global::System.AttributeTargets.Parameter |
		global::System.AttributeTargets.Property |
		global::System.AttributeTargets.ReturnValue,
		AllowMultiple = false,
		Inherited = false
	)]
	sealed partial class NullableAttribute : global::System.Attribute
	{
		/// <summary>
		/// Wraps the single byte in a one-element array, so 1 becomes {1} and NullableFlags is an
		/// array from either constructor.
		/// </summary>
		public  NullableAttribute (byte y)
		{
			NullableFlags = new byte[]{y};
		}
		/// <summary>
		/// Keeps the caller's array reference without copying it.
		/// </summary>
		public  NullableAttribute (byte[] y)
		{
			NullableFlags = y;
		}
	}
}
namespace System.Runtime.CompilerServices {

	[global::System.AttributeUsage (
		global::System.AttributeTargets.Class |
		global::System.AttributeTargets.Delegate |
		global::System.AttributeTargets.Interface |
		global::System.AttributeTargets.Method |
		global::System.AttributeTargets.Struct,
		AllowMultiple = false,
		Inherited = false
	)]
	sealed partial class NullableContextAttribute : global::System.Attribute
	{
		/// <summary>
		/// Stores the single byte directly in Flag, with no array.
		/// </summary>
		public  NullableContextAttribute (byte y)
		{
			Flag = y;
		}
	}
}
