/*
 * Callback contract for a gacha banner: a signal that initialization has ended, plus two calls
 * that pass lists of GachaInfo entries.
 */
using System.Collections.Generic;

public interface IGachaRenewalBanner {

	void OnGachaBannerInitEnd();
	
	void OnConfirmExecGacha(List<GachaInfo> in_gachaPair, GachaInfo in_gachaInfo);
	
	void OnOpenGachaProbabilityModal(List<GachaInfo> in_gachaPair);
}
