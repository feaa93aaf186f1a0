/*
 * Holds one bonus item that came with a gacha card, parsed from a server dictionary, plus the
 * suffix appended to the card name when the item is listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuperGachaResultGetItemData
{
    /// <summary>
    /// Reads six fixed keys through the indexer, so a reply that lacks any of them throws
    /// KeyNotFoundException.
    /// </summary>
    public SuperGachaResultGetItemData(Dictionary<string, object> param)
    {
        card_id = Utility.changeIntItem(param["card_id"]);

        card_name = Utility.changeStringItem(param["card_name"]);

        item_type = Utility.changeIntItem(param["item_type"]);

        item_id = Utility.changeIntItem(param["item_id"]);

        item_name = Utility.changeStringItem(param["item_name"]);

        item_num = Utility.changeIntItem(param["item_num"]);
    }

    public int card_id { get; private set; }

    public string card_name { get; private set; }

    public int item_type { get; private set; }

    public int item_id { get; private set; }

    public string item_name { get; private set; }

    public int item_num { get; private set; }

    public string endOfSentence { get { return GetEndOfSentence(); } }

    /// <summary>
    /// Item types 18 and 19 get their own suffixes; every other type gets the generic one.
    /// </summary>
    string GetEndOfSentence()
    {
        if (item_type.Equals(18))
        {
            return "の付属インテリアアイテム";
        }

        if (item_type.Equals(19))
        {
            return "の付属ファッションアイテム";
        }
                
        return "のおまけ";

    }
}
