/*
 * A card that a gacha can give, as its probability list shows it. The visit list keeps a list of
 * them and reads nothing of them.
 */
public class GachaProbabilityBromideInfo
{
}
