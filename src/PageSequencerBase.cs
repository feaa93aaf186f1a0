using UnityEngine;

/// <summary>
/// A screen made of pages shown one at a time: NextSequence moves to a page by its id, the
/// sequencer makes the page object (a PageBase is started with SetActive(this)) and the header's
/// back button calls OnPageBackButton.
/// </summary>
public class PageSequencerBase : common_Controller
{
	public int activePageId;
	public int beforePageId;

	/// <summary>
	/// The page shown now, and the one page kept alive while others are shown over it.
	/// </summary>
	public common_Controller activePage;
	public common_Controller uniquePage;

	protected virtual void Init()
	{
		activePageId = 0;
		beforePageId = 0;
		activePage = null;
		uniquePage = null;
	}

	public virtual void NextSequence(int in_pageid)
	{
		beforePageId = activePageId;
		activePageId = in_pageid;
	}

	/// <summary>
	/// True while the pages are changing.
	/// </summary>
	public virtual bool IsTransition()
	{
		return activePage != null && !activePage.isMoveEnd;
	}

	protected virtual void OnPageBackButton()
	{
	}

	/// <summary>
	/// Makes the page in_prefabPath + in_prefabName under this screen and makes it the active page.
	/// </summary>
	protected common_Controller CreatePageObject(string in_prefabPath, string in_prefabName)
	{
		GameObject obj = InstantiateObjects(in_prefabPath, in_prefabName, gameObject);
		activePage = obj.GetComponent<common_Controller>();
		PageBase page = activePage as PageBase;
		if (page != null) page.SetActive(this);
		return activePage;
	}

	/// <summary>
	/// Shows the active page's title; the back button (in_isHeader) goes to OnPageBackButton.
	/// </summary>
	protected virtual void SetHeader(bool in_isHeader)
	{
		callBackButton(activePage != null ? activePage.header_title : header_title, "OnPageBackButton", in_isHeader, true);
	}
}
