// Stand-in for the cloud save service of the platform account: the guest XML save, kept in a separate folder
// (persistentDataPath/account/save.xml). A test may set failLoad / failSave to have the service answer Fail.
using System.IO;
using FenbeTec;
using UnityEngine;

public class AccountStorage : GuestStorage
{
	public static bool failLoad;
	public static bool failSave;

	protected override string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "account", "save.xml"); }
	}

	public override void Load<T>()
	{
		if (failLoad) RaiseGameLoad(null, RequestResult.Fail);
		else base.Load<T>();
	}

	public override void Save<T>(T data)
	{
		if (failSave)
		{
			RaiseGameSave(RequestResult.Fail);
			return;
		}
		Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
		base.Save(data);
	}
}
