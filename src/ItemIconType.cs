// The small icons an item type shows beside its name: the common icon atlas's sprites.
global using ItemIconType = AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE;
