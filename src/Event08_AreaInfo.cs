/*
 * Area data for this event type: it extends the shared area info with a tour spot id, a sort id
 * and an area text, and builds its stage list from the nested tour_stage dictionary.
 */
using System.Collections.Generic;

public class Event08_AreaInfo : EventAreaInfo
{
	// ’Ê‚µID
	public int event_tour_spot_id;

	// ƒeƒŠ[ƒhID
	public int sort_id;

	// ƒGƒŠƒA‚²À–¾
	public string tour_area_text;

	public Event08_AreaInfo(){}

	/*	‰Šú‰»	*/
	protected override void Init()
	{
		base.Init();
	}

	/*	----------------------------------------------------------------
		information of excucted stage
		[argument]
		data	:Dictionary<string, object>
		----------------------------------------------------------------	*/
	public override void SetInfo( Dictionary<string, object> in_data )
	{
		base.SetInfo( in_data );

		// Missing keys fall back to 0 for the ids and an empty string for the text.
		event_tour_spot_id = Utility.changeIntItem( in_data, "event_tour_spot_id", 0);
		sort_id = Utility.changeIntItem( in_data, "sort_id", 0);
		tour_area_text = Utility.changeStringItem( in_data, "tour_area_text", string.Empty );

		// The stage list is only built when tour_stage is present and is a dictionary; otherwise
		// the list is left as the base class set it.
		if ( in_data.ContainsKey( "tour_stage" ) ) {
			Dictionary<string, object> stages = in_data["tour_stage"] as Dictionary<string, object>;
			if( stages != null ) {
				SetEventStageList( stages );
			}
		}
	}
}
