/*
 * Fills a rank list from a WeekChargeRankResp. Rows are cloned from the hidden template nItem when
 * needed and kept for reuse, each new row placed 50 units lower per index, so row 3 sits 150 below
 * the template. Rows beyond the new data stay hidden, and a null response changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
public class WeeklyRankInfoView : MonoBehaviour {
	public GameObject nItem;
	private List<WeeklyRankItem> nItemList=new List<WeeklyRankItem>();
	void  Start ()
	{
		nItem.SetActive(false);
	}


	public void SetInfo(WeekChargeRankResp resp)
	{
		if (resp != null)
		{
			foreach(WeeklyRankItem item in nItemList)
			{
				item.gameObject.SetActive(false);
			}
			for(int i=0;i<resp.datas.Length;i++)
			{
				GameObject itemObject=null;
				WeeklyRankItem itemInfo=null;
				if(i>=nItemList.Count)
				{
					Vector3 pos = nItem.transform.localPosition;
					pos.y -= (50*i);
					itemObject=GameObject.Instantiate(nItem);
					itemInfo=itemObject.GetComponent<WeeklyRankItem>();
					itemObject.transform.parent=nItem.transform.parent;
					itemObject.transform.localScale=nItem.transform.localScale;
					itemObject.transform.localPosition = pos;
					nItemList.Add(itemInfo);
					
					
				}
				else
				{
					itemObject=nItemList[i].gameObject;
					itemInfo=nItemList[i];
				}
				itemObject.SetActive(true);
				itemInfo.SetInfo(resp.datas[i]);
				
			}
		}
	}
}
