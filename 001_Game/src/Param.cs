/// 各项Api中用到的上傳參數
public class Param
{
	public string token;
}

public class PCheckAccountExist : Param
{
	public string account;
}

public class PRegisterAccount : Param
{
	public string account;
	public string password;
}

public class PAccountLogin : Param
{
	public string account;
	public string password;
	public string platform;
}


public class PPasswordUpdate : Param
{
	public string account;
	public string passwd_old;
	public string passwd_new;
}


public class PBindSocialNetworkAccount : Param
{
	public string fb;
	public string twitter;
}


public class PSetLang : Param
{
	public int lang;
}
