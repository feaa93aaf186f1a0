/*
 * Packs the avatar's part pictures into one atlas (the image packer), whose asset names in a bundle
 * end in SPRITE_ATLAS_NAME (the room's atlases are named the same way).
 */
public class AvatarMaker : ImagePack.ImagePacker
{
	public static string SPRITE_ATLAS_NAME = "SpriteAtlas";
}
