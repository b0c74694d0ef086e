using UnityEngine;

/// <summary>
/// A screen whose pages lie side by side, one screen width (1.0 in GUI x) apart: page n holds the
/// children of the screen's root whose local x is in n..n+1. A horizontal drag longer than a
/// quarter of the screen turns one page, towards the drag, within the pages that exist.
/// </summary>
public class ScrollAndPaging : GUIItemsManager
{
	private int miPageCount = 1;
	private int miCurrentPage = 0;
	
	/// <summary>
	/// Init, plus counting the pages from the children's positions; page 0 is showing.
	/// </summary>
	protected void InitScroll()
	{
		Init();
		float lfMaxX = 0.0f;
		for(int i = 0; i < transform.childCount; i++)
		{
			lfMaxX = Mathf.Max(lfMaxX, transform.GetChild(i).localPosition.x);
		}
		miPageCount = Mathf.FloorToInt(lfMaxX) + 1;
		miCurrentPage = 0;
	}
	
	/// <summary>
	/// A move of more than 1/20 of the screen width is a drag, not a tap; a move over 1/4 turns a
	/// page: a drag to the left shows the next page.
	/// </summary>
	protected override bool OnTouchReleased(Vector3 pDrag)
	{
		if(pDrag.magnitude <= Screen.width / 20.0f)
			return false;
		
		if(Mathf.Abs(pDrag.x) > Screen.width / 4.0f)
		{
			int liPage = miCurrentPage;
			if(pDrag.x < 0)
				liPage++;
			else
				liPage--;
			liPage = Mathf.Clamp(liPage, 0, miPageCount - 1);
			
			float lfShift = miCurrentPage - liPage;
			for(int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).localPosition += new Vector3(lfShift, 0.0f, 0.0f);
			}
			miCurrentPage = liPage;
		}
		return true;
	}
}
