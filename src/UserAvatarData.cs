/*
 * One of the user's avatars: its id and sex.
 */
public class UserAvatarData
{
	public int user_avatar_id { get; private set; }
	public AvatarEditDefine.GENDER_TYPE sex { get; private set; }

	public UserAvatarData(AppData in_appData)
	{
		user_avatar_id = (int)in_appData["user_avatar_id"];
		sex = (AvatarEditDefine.GENDER_TYPE)(int)in_appData["sex"];
	}
}
