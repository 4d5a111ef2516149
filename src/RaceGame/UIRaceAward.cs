/*
 * Shows the race result panel and applies its reward or penalty to the current role held by
 * DataManager. Init picks the victory or defeat branch, grants diamonds or deducts half the race
 * gold, places an effect, and wires that branch's buttons. Every button path ends in CloseWinUI,
 * which closes this window and, at role step 18, tells the new-player mask the race has ended. The
 * defeat amount stays in ReduceawakeNum so OnAdFinished can return exactly that sum.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RaceGame
{
	public class UIRaceAward : BaseWnd
	{
		private Transform shengli;
		private Transform shibai;
		public Transform Btn_close;
		private Button Btn_Shibai;
		private Button Btn_Guanggao;
		private Text txt_kouchu;
		private Vector3 pos1 = new Vector3(-20.55f, 1.42f, -1f);
		private Vector3 pos2 = new Vector3(-20.58f, 1.38f, -1f);
		private double ReduceawakeNum;

		public void Init(bool isShengLi, XRace xRace = null)
		{
			this.shibai = transform.Find("shibai");
			this.shengli = transform.Find("shengli");
			transform.Find("Btn_HeadInfor/txt_nickname").GetComponent<Text>().text = PureSingleton<DataManager>.instance.CurRole.nickname;
			if (isShengLi)
			{
				// Victory pays 50 diamonds, or 200 when xRace.pos is 4; a null xRace gets 50.
				int diamondNum = 50;
				if (xRace != null && xRace.pos == 4)
				{
					diamondNum = 200;
				}
				PureSingleton<DataManager>.instance.CurRole.diamondnum += diamondNum;
				this.shengli.gameObject.SetActive(true);
				this.shibai.gameObject.SetActive(false);
				PureSingleton<EffectAction>.instance.CreatEffect("bisaishengli", true, 1f).transform.position = transform.Find("shengli/effectnote").position;
				string goldText = PureSingleton<Transition>.instance.ChangeChinese(MonoSingletion<UIRace>.Instance.awakeNum);
				this.shengli.Find("txt_gold").GetComponent<Text>().text = string.Format("+{0}", goldText);
				this.shengli.Find("DiaNum").GetComponent<Text>().text = string.Format("+{0}", diamondNum);
				this.shengli.Find("Btn_jixu").GetComponent<Button>().onClick.AddListener(this.JiXuGame);
				this.shengli.Find("Btn_close").GetComponent<Button>().onClick.AddListener(this.ShengLiClick);
				// Btn_close is reassigned to whichever branch's close button is actually shown.
				Btn_close = this.shengli.Find("Btn_close");
			}
			else
			{
				this.shengli.gameObject.SetActive(false);
				this.shibai.gameObject.SetActive(true);
				// The loss is half the race gold as a double, e.g. an awakeNum of 300 deducts 150;
				// it is stored for the refund in OnAdFinished.
				ReduceawakeNum = MonoSingletion<UIRace>.Instance.awakeNum / 2.0;
				string lostGoldText = PureSingleton<Transition>.instance.ChangeChinese(ReduceawakeNum);
				this.shibai.Find("txt_kouchu").GetComponent<Text>().text = string.Format("+{0}(-50%)", lostGoldText);
				PureSingleton<DataManager>.instance.CurRole.goldnum -= ReduceawakeNum;
				MonoSingletion<UIRace>.Instance.ShowGold();
				PureSingleton<EffectAction>.instance.ShowEffect("bisaishibai", true).transform.position = transform.Find("shibai/effectnote").position;
				this.shibai.Find("Btn_Shibai").GetComponent<Button>().onClick.AddListener(this.CloseWin);
				this.shibai.Find("Btn_Guanggao").GetComponent<Button>().onClick.AddListener(this.GuangGao);
				Btn_close = this.shibai.Find("Btn_Shibai");
			}
			// At role step 18 a new-player mask opens with Init(18) on top of the result.
			if (PureSingleton<DataManager>.instance.CurRole.step == 18)
			{
				WindowManager.GetInstance().Open<UINewPlayerMask>(null).Init(18);
			}
		}

		private void JiXuGame()
		{
			// Continuing first runs the normal victory close, then asks UIRace to select again.
			this.ShengLiClick();
			MonoSingletion<UIRace>.Instance.SelectObj();
		}

		public override void CloseWin()
		{
			// Both defeat exits store InitDog(0)'s result in UIRace.MyObj and hide the defeat
			// effect before closing.
			MonoSingletion<UIRace>.Instance.MyObj = PureSingleton<InitScene>.instance.InitDog(0);
			PureSingleton<EffectAction>.instance.ShowEffect("bisaishibai", false);
			CloseWinUI();
		}

		private void GuangGao()
		{
			AudioController.Instance.SoundPlay("按钮点击", 1f);
			PureSingleton<DataManager>.instance.FinishedEvent = 16;
			OnAdFinished();
		}

		public void OnAdFinished()
		{
			MonoSingletion<UIRace>.Instance.MyObj = PureSingleton<InitScene>.instance.InitDog(0);
			PureSingleton<EffectAction>.instance.ShowEffect("bisaishibai", false);
			// Adds back the same amount Init subtracted, so watching cancels the loss, then
			// refreshes the gold display.
			PureSingleton<DataManager>.instance.CurRole.goldnum += ReduceawakeNum;
			MonoSingletion<UIRace>.Instance.ShowGold();
			CloseWinUI();
		}

		private void ShengLiClick()
		{
			PureSingleton<EffectAction>.instance.DestroyEffect("bisaishengli");
			CloseWinUI();
		}

		private void CloseWinUI()
		{
			// The window is closed first; the step 18 check then finishes the new-player sequence.
			WindowManager.GetInstance().Close<UIRaceAward>();
			if (PureSingleton<DataManager>.instance.CurRole.step == 18)
			{
				WindowManager.GetInstance().Open<UINewPlayerMask>(null).CloseBisaiEND();
			}
		}
	}
}
