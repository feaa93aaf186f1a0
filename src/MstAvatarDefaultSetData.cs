/*
 * The parts a new avatar of one sex starts with (the master's female or male set).
 */
public class MstAvatarDefaultSetData
{
	public MstAvatarDefaultSetData(AppData in_appData)
	{
	}
}
