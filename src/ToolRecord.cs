/// <summary>
/// One recorded pickup of a run: the pickup's name and the value it gave (the ride type). Written by
/// Recorder as "tool_val".
/// </summary>
public class ToolRecord
{
	public string tool;
	public string val;
}
