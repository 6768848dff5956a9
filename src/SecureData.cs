/// <summary>
/// Base type required for values passed to TalritixImp's SaveUserData and GetUserData, carrying a
/// dataVersion field.
/// </summary>
public abstract class SecureData
{
	public int dataVersion;
}
