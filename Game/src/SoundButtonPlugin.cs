/// <summary>
/// Plays this component's SoundUIMode through the shared SoundManageTools instance when OnClick
/// runs.
/// </summary>
public class SoundButtonPlugin : SoundManage
{
	private void OnClick(){
		
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundUIMode);
	}
}
