/// <summary>
/// A method without arguments that CCallFunc calls, and that CAction calls when it completes.
/// </summary>
public delegate void CCallFuncCallback();
