/*
 * Writes tables into the temporary cache folder and reads them back through Cache, UtilityIO and
 * the text cipher. Each test begins with TestScene.New. The tests check how rows are parsed, that
 * an absent or empty table reads as null and is read again once written, and that saved files are
 * checked against their listed checksum.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class CachedDataTests
{
	[Fact]
	public void MasterTablesAreDecryptedAndParsedIntoRows()
	{
		TestScene.New();
		TestScene.WriteTable("MAST", "attr,userExp,bandExp,cardExp",
			"{\"m_attr\":[{\"attr_id\":1,\"attr_name\":\"Trend\",\"attr_img\":\"a1\"},{\"attr_id\":2,\"attr_name\":\"Cool\",\"attr_img\":\"a2\"}]," +
			"\"m_user_exp\":[{\"user_level\":1,\"user_exp\":0,\"stamina_max\":10},{\"user_level\":2,\"user_exp\":30}]," +
			"\"m_band_exp\":[{\"band_level\":1,\"band_exp\":0}]," +
			"\"m_card_exp\":[{\"card_growth_type\":3,\"card_level\":2,\"card_exp\":50,\"growth_category\":1}]}");
		TestScene.WriteTable("MAST", "item", "{\"m_item\":[{\"item_type\":4,\"item_id\":7},{\"item_type\":4,\"item_id\":8}]}");

		Assert.Equal(new[] { "Trend", "Cool" }, System.Array.ConvertAll(Cache.mst.attr, a => a.name));
		Assert.Equal(30, Cache.mst.userExpLevel[2]);
		// Row 2 has no stamina_max, so its value reads as 0.
		Assert.Equal(0, Cache.mst.userStaminaMaxLevel[2]);
		// The max is the highest of the two levels listed.
		Assert.Equal(2, Cache.mst.userLevelMax);
		// cardExp is keyed by growth type, then by level.
		Assert.Equal(50, Cache.mst.cardExp[3][2]);
		// Reading the card table also fills the config's growth category for each type.
		Assert.Equal(1, gameConfig.dicExpGrowthCategory[3]);
		// Items are grouped by type, then keyed by id.
		Assert.Equal(new[] { 7, 8 }, Cache.mst.item[4].Keys);
	}

	[Fact]
	public void MissingOrEmptyTableGivesNoDataAndIsReadAgainLater()
	{
		TestScene.New();
		Assert.Null(Cache.mst.enemy);
		File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Application.temporaryCachePath, "MAST")).FullName, "enemy"), "");
		// An empty file also gives null, and that null is not kept: once the table is written, the
		// next read finds enemy 12.
		Assert.Null(Cache.mst.enemy);
		TestScene.WriteTable("MAST", "enemy", "{\"m_enemy\":[{\"enemy_id\":12}]}");
		Assert.Equal(12, Cache.mst.enemy[12].id);
	}

	[Fact]
	public void SystemResourceGivesEachFilesChecksum()
	{
		TestScene.New();
		Assert.Null(Cache.sys.GetSysResourceMD5("a.png"));
		File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Application.temporaryCachePath, "SYS")).FullName, "resource"), "");
		Assert.Null(Cache.sys.GetSysResourceMD5("a.png"));
		TestScene.WriteTable("SYS", "resource", "{\"sys_resource\":{\"a.png\":\"0cc175b9c0f1b6a831c399e269772661\"}}");
		Assert.Equal("0cc175b9c0f1b6a831c399e269772661", Cache.sys.GetSysResourceMD5("a.png"));
	}

	[Fact]
	public void CachedFileIsCheckedAgainstItsChecksum()
	{
		TestScene.New();
		byte[] good = Encoding.ASCII.GetBytes("a");
		TestScene.WriteTable("SYS", "resource", "{\"sys_resource\":{\"x.dat\":\"" + UtilFile.GetMD5Value(good) + "\"}}");
		// The file is listed but not yet saved, so the check fails.
		Assert.False(UtilityIO.CheckItemSaved("hash/x.dat"));

		UtilityIO.SaveGetObject("hash/x.dat", good);
		// The saved bytes match the listed checksum.
		Assert.True(UtilityIO.CheckItemSaved("hash/x.dat"));

		File.WriteAllText(Path.Combine(Application.temporaryCachePath, "hash", "x.dat"), "b");
		UtilityIO.DeleateLocalMD5("hash/x.dat");
		// Different bytes under the same name fail once the local checksum is dropped.
		Assert.False(UtilityIO.CheckItemSaved("hash/x.dat"));

		// a file the checksum list does not name passes when it exists
		UtilityIO.SaveGetObject("hash/other.dat", good);
		// other.dat is in no list, yet it passes because the file exists.
		Assert.True(UtilityIO.CheckItemSaved("hash/other.dat"));
	}

	[Fact]
	public void TextEncryptionRoundTripsAndHidesTheText()
	{
		string text = "{\"name\":\"音楽\"}";
		string sealedText = Utility.textEncryption(text);
		// The sealed text does not show the field name.
		Assert.DoesNotContain("name", sealedText);
		Assert.Equal(text, Utility.textDecryption(sealedText));
	}
}
