// Stand-in for the image engine's parameter types (pelvavio.Interface.Types).
namespace pelvavio.Interface.Types
{
	public enum IPMParameterType
	{
		pINT32,
		pDOUBLE,
		pARRAYSTRING,
		IPMParameterType_INT = pINT32,
		IPMParameterType_DOUBLE = pDOUBLE,
		IPMParameterType_STRING_ARRAY = pARRAYSTRING,
		VECTOR
	}

	public struct IPMValue
	{
		public int aInt;
		public double aDouble;
		public string[] aArray;
		public double[] aVector;
	}

	/// <summary>
	/// One named value of a filter. A struct, so copies taken for undo stay apart from the
	/// filter's own value (the arrays are copied by FilterChain when it takes a step).
	/// </summary>
	public struct IPMParameter
	{
		public string Name;
		public IPMParameterType Type;
		public IPMValue Value;
	}
}
