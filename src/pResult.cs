/// <summary>
/// Byte-backed enum with the values NONE 0, BUTN 1 and CODE 2.
/// </summary>
internal enum pResult : byte {
	NONE = 0,
	BUTN = 1,
	CODE = 2
}
