/*
 * Pages through a help window made of page sprites, each moved by its own Splitemove, with
 * NowPageNumber as the index of the page on show. The arrow handlers keep only the current page
 * and the one it moves to active, slide the outgoing page to a side target and the incoming one
 * into Middle, then change the index and call HelpPageObjMaster.PageChange. Update works out the
 * arrow buttons from the index every frame, and that is what keeps the arrows from pushing the
 * index outside the page array.
 */
using UnityEngine;

public class HelpWindowMaster : MonoBehaviour
{
	/// <summary>
	/// Indices into TargetPos; BackPage and NextPage below index the two arrow arrays.
	/// </summary>
	private const int Middle = 0;
	private const int Left = 1;
	private const int Right = 2;

	private const int BackPage = 0;
	private const int NextPage = 1;

	public int NowPageNumber = 0;
	public HelpPageObjMaster HelpPageObjMaster;

	public Splitemove[] PageSpriteMove = new Splitemove[1];

	public GameObject[] TargetPos = new GameObject[3];
	public tk2dButton[] ArrowButton_Button = new tk2dButton[2];
	public tk2dSprite[] ArrowButton_Sprite = new tk2dSprite[2];

	// Use this for initialization
	void Start ()
	{
		Reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
		ArrowButtonActive(); 
	}

	public void NextPageArrow ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

		// Walks every page and leaves active only the current page and the next one; e.g. with
		// three pages on page 1, pages 1 and 2 stay active and page 0 is hidden.
		for(int i=PageSpriteMove.Length; i>0; i--){
			if(NowPageNumber == i-1 || NowPageNumber+1 == i-1){
				PageSpriteMove[i-1].gameObject.SetActive(true);
			}else{
				PageSpriteMove[i-1].gameObject.SetActive(false);
			}
		}
		// The incoming page starts at the Right target, so it slides in from the right while the
		// current page leaves to the Left target.
		PageSpriteMove[NowPageNumber+1].gameObject.transform.position = TargetPos[Right].transform.position;
		PageSpriteMove[NowPageNumber].target = TargetPos[Left];
		PageSpriteMove[NowPageNumber+1].target = TargetPos[Middle];

		// Both movers are disabled, have ArrivalFlg cleared and are enabled again, in that order,
		// after their new targets are set.
		PageSpriteMove[NowPageNumber].enabled = false;
		PageSpriteMove[NowPageNumber+1].enabled = false;
		PageSpriteMove[NowPageNumber].ArrivalFlg = false;
		PageSpriteMove[NowPageNumber+1].ArrivalFlg = false;
		PageSpriteMove[NowPageNumber].enabled = true;
		PageSpriteMove[NowPageNumber+1].enabled = true;
		NowPageNumber++;
		HelpPageObjMaster.PageChange();
	}

	public void BackPageArrow ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");

		for(int i=PageSpriteMove.Length; i>0; i--){
			if(NowPageNumber == i-1 || NowPageNumber-1 == i-1){
				PageSpriteMove[i-1].gameObject.SetActive(true);
			}else{
				PageSpriteMove[i-1].gameObject.SetActive(false);
			}
		}
		// Mirror of the forward case: the previous page starts at the Left target and the current
		// page leaves to the Right.
		PageSpriteMove[NowPageNumber-1].gameObject.transform.position = TargetPos[Left].transform.position;
		PageSpriteMove[NowPageNumber].target = TargetPos[Right];
		PageSpriteMove[NowPageNumber-1].target = TargetPos[Middle];

		PageSpriteMove[NowPageNumber].enabled = false;
		PageSpriteMove[NowPageNumber-1].enabled = false;
		PageSpriteMove[NowPageNumber].ArrivalFlg = false;
		PageSpriteMove[NowPageNumber-1].ArrivalFlg = false;
		PageSpriteMove[NowPageNumber].enabled = true;
		PageSpriteMove[NowPageNumber-1].enabled = true;
		NowPageNumber--;
		HelpPageObjMaster.PageChange();
	}

	public void ArrowButtonActive ()
	{
		// 最初のページなら、戻る矢印ボタンを無効、そうでないなら有効
		if(NowPageNumber==0){
			ArrowButton_Button[BackPage].enabled = false;
			// Alpha 0.5 greys out the disabled arrow and alpha 1 restores it.
			ArrowButton_Sprite[BackPage].color = new Color(255,255,255,0.5f);
		}else{
			ArrowButton_Button[BackPage].enabled = true;
			ArrowButton_Sprite[BackPage].color = new Color(255,255,255,1);
		}

		// 最後のページなら、次へ矢印ボタンを無効、そうでないなら有効
		if(NowPageNumber == PageSpriteMove.Length-1){
			ArrowButton_Button[NextPage].enabled = false;
			ArrowButton_Sprite[NextPage].color = new Color(255,255,255,0.5f);
		}else{
			ArrowButton_Button[NextPage].enabled = true;
			ArrowButton_Sprite[NextPage].color = new Color(255,255,255,1);
		}
	}

	public void Reset()
	{		
		// Returns to the first page and leaves only page 0 active, without moving any sprite.
		NowPageNumber = 0;
		// ページ数を参照し、有効と無効のオブジェクトを切り分ける
		for(int i=PageSpriteMove.Length; i>0; i--){
			if(NowPageNumber == i-1){
				PageSpriteMove[i-1].gameObject.SetActive(true);
			}else{
				PageSpriteMove[i-1].gameObject.SetActive(false);
			}
		}
	}
}
