using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

public class TokenRulesTests
{
	[Fact]
	public void UnknownTokenIsRefused_TokenOfAnOlderLoginShows210139AndGoesBackToFirstScene()
	{
		Church.Boot();
		UIMsgControl msg = UIMsgControl.s_UIMsgControl;
		string[] player = TestWorld.NewPlayer("Ruth");
		string token = HttpCache.Instance.token;

		HttpCache.Instance.token = "no-such-token";
		Assert.Equal(ERROR_CODE.TOKEN_ERROR_OR_EXPIRE, TestWorld.Send<GetMemberInfo>(HttpRequestInfoTYPE.GetMemberInfo, null).getErrorCode());
		Assert.False(msg.m_MsgBox.activeSelf);

		// The same account logs in on another device.
		HttpCache.Instance.token = token;
		string login = "{\"account\":\"" + player[0] + "\",\"password\":\"" + player[1] + "\",\"platform\":\"pc\",\"token\":\"\"}";
		new HttpClient().PostAsync(TestWorld.Server.Url + "api/account/account_login.php", new StringContent(login, Encoding.UTF8)).Result.EnsureSuccessStatusCode();

		Assert.Equal(ERROR_CODE.USER_FROM_MULTI_DEVICE_LOGIN, TestWorld.Send<GetMemberInfo>(HttpRequestInfoTYPE.GetMemberInfo, null).getErrorCode());
		Assert.True(msg.m_MsgBox.activeSelf);
		Assert.Equal(Localization.Get("210139"), msg.m_MsgLabel.text);
		UICamera.Notify(msg.m_BtnOK, "OnClick", null);
		Assert.Equal("LoadBarScene", Application.loadedLevelName);
		Assert.Equal("FirstScene", LoadSceneTool.m_NextScene);
	}
}
