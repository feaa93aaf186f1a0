/*
 * Carries a new-content flag and two initially empty string maps for episodes and training music,
 * for result screens to fill.
 */
using System.Collections.Generic;

/// <summary>
/// リザルト 新規コンテンツデータ.
/// エピソード、MUSIC、ページ演出用
/// </summary>
public class ResultNewContentData
{
    public bool isExist;
    public Dictionary<string, string> episode;
    public Dictionary<string, string> trainingMusic;

    public ResultNewContentData() 
    {
        isExist = false;
        episode = new Dictionary<string, string>();
        trainingMusic = new Dictionary<string, string>();
    }

}
