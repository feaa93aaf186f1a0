/*
 * Parses training band data into a map of TrainingMusicInfo keyed by music ID. Each entry holds a
 * music ID and a max_difficult value read from truck_number.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingBandInfo
{

	public int band_id;
	public Dictionary<int,TrainingMusicInfo> musicList = new Dictionary<int,TrainingMusicInfo>();
	
	public TrainingBandInfo() {
		band_id = 0;
		musicList = new Dictionary<int, TrainingMusicInfo> ();
	}
	
	
	public TrainingBandInfo(Dictionary<string, object> in_json) {
		musicList = new Dictionary<int, TrainingMusicInfo> ();
		
		// Without a music_list key the band keeps an empty map. band_id is never read from in_json
		// and stays 0.
		if (in_json.ContainsKey ("music_list")) {
			Dictionary<string, object> tmp = in_json ["music_list"] as Dictionary<string, object>;
			
			foreach( KeyValuePair<string, object> entry in tmp )
			{
				TrainingMusicInfo musicInfo = new TrainingMusicInfo(entry.Value as Dictionary<string,object>);
				// Entries are keyed by music_id, and a repeated ID makes Add throw.
				musicList.Add(musicInfo.music_id, musicInfo );
			}

		}


	}
	
} // TrainingBandInfo

public class TrainingMusicInfo
{
	public int music_id;
	public int max_difficult;
	
	public TrainingMusicInfo() {
		music_id = 0;
		max_difficult = 0;
	}
	
	
	public TrainingMusicInfo(Dictionary<string, object> in_json) {
		SetTrainingMusicInfoOne(in_json);
	}


	private void SetTrainingMusicInfoOne(Dictionary<string, object> in_json){
		music_id = Utility.changeIntItem(in_json, "music_id", 0);
		max_difficult = Utility.changeIntItem(in_json, "truck_number", 0);
	}

} // TrainingMusicInfo
