public class SoundManageTools : SoundManage
{
	private SoundManageTools()
	{
		s_SoundManageTools = this;
	}
	
	/// <summary>
	/// Shared instance for all callers; the constructor stores this same object.
	/// </summary>
	public static SoundManageTools s_SoundManageTools = new SoundManageTools();
}
