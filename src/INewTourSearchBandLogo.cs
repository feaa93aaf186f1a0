/// <summary>
/// ロゴ検索画面
/// </summary>
public interface INewTourSearchBandLogo
{
	/// <summary>
	/// 開催決定ボタンを押した時
	/// </summary>
	/// <param name="in_bandInfo">バンド情報</param>
	void OnSelectSearchBand(BandInfo in_bandInfo);
}
