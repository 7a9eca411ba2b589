/*
 * Shows the race HUD: time, checkpoint, coins, the nos gauge and timed notices. Update runs the
 * coin count-up and hides the penalty, bonus-nos and speed-change notices when their 5-second
 * timers run out. Calling a notice setter again restarts its timer instead of stacking.
 * SetCoinsEarn shows the old total plus the amount earned, and 3 seconds later Update counts the
 * label up to Config.COINS.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmashUI : MonoBehaviour {

	public Animator uiItem1;
	public Animator uiItem2;
	public Animator uiItem3;

	public Image nosFill;
	public Text textTime;
	public Text textCP;
	public Text textCoins;
	
	public Text textPenalityTime;

	public GameObject goCountDown;
	public GameObject goCheckpointTime;
	public GameObject goAddCoins;
	public GameObject goBonusNos;
	public GameObject goCPNoNos;
	public GameObject goChangeSpeed;
	public Text goInOneGo; //0 = yeah, >0 = rs
	
	public AudioSource audioCoins;

	float lastCoinsCount = 0;
	float lastCoins = 0;
	/// <summary>
	/// 0 is idle, 1 waits 3 seconds, and 2 counts the label up.
	/// </summary>
	int StepDrawCoins = 0;
	
	float penalityCount = 0;
	float bonusnosCount = 0;
	float changeSpeedCount = 0;
	
	
	void Awake()
	{
		uiItem1.gameObject.SetActive(false);
		uiItem2.gameObject.SetActive(false);
		uiItem3.gameObject.SetActive(false);
		textPenalityTime.gameObject.SetActive(false);
		goBonusNos.SetActive(false);
		goChangeSpeed.SetActive(false);
	}
	
	void Update()
	{
		if(StepDrawCoins != 0)
		{
			if(StepDrawCoins == 1)
			{
				lastCoinsCount += Time.deltaTime;
				if(lastCoinsCount > 3)
				{
					lastCoinsCount = 0;
					StepDrawCoins = 2;
				}					
			}
			else if(StepDrawCoins == 2 && lastCoins <= Config.COINS)
			{
				lastCoinsCount += Time.deltaTime*0.6f;
				float newCoins = Mathf.Lerp(lastCoins, Config.COINS, lastCoinsCount);
				if(lastCoinsCount >= 1)
				{
					newCoins = Config.COINS;
					StepDrawCoins = 0;
				}
				SetCoins(newCoins);
			}
		}
		
		if(penalityCount > 0)
		{
			penalityCount -= Time.deltaTime;
			if(penalityCount <= 0)
			{
				textPenalityTime.gameObject.SetActive(false);
			}
		}
		
		if(bonusnosCount > 0)
		{
			bonusnosCount -= Time.deltaTime;
			if(bonusnosCount <= 0)
			{
				goBonusNos.SetActive(false);
			}
		}
		
		
		if(changeSpeedCount > 0)
		{
			changeSpeedCount -= Time.deltaTime;
			if(changeSpeedCount <= 0)
			{
				goChangeSpeed.SetActive(false);
			}
		}		
	}
	
	
	public void SetDisableMission()
	{
		uiItem1.gameObject.SetActive(false);
		uiItem2.gameObject.SetActive(false);
		uiItem3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the three HUD items 0.1 seconds apart and plays the attached sound if it is enabled.
	/// </summary>
	public void SetEnableMission()
	{
		Invoke("ShowItemUI1", 0);
		Invoke("ShowItemUI2", 0.1f);
		Invoke("ShowItemUI3", 0.2f);
		if(GetComponent<AudioSource>().isActiveAndEnabled)
		{
			GetComponent<AudioSource>().Play();
		}
	}
	
	
	public void StartRace()
	{
		SetEnableMission();
		Instantiate(goCountDown, transform);
	}
	
	void ShowItemUI1()
	{
		uiItem1.gameObject.SetActive(true);
	}
	void ShowItemUI2()
	{
		uiItem2.gameObject.SetActive(true);
	}
	void ShowItemUI3()
	{
		uiItem3.gameObject.SetActive(true);
	}
	
	public void SetNosFill(float p)
	{
		if(nosFill.fillAmount != p)
		{
			nosFill.fillAmount = p;
		}
	}
	
	/// <summary>
	/// Negative times, such as the -4 countdown start, show as zero.
	/// </summary>
	public void SetTime(float t)
	{
		if(t < 0)
		{
			t = 0;
		}
		textTime.text = Utils.FormatSeconds(t,35);
	}
	
	public void SetCP(int cp)
	{
		textCP.text = cp+"/13";
	}
	
	/// <summary>
	/// Each call spawns a new split-time object under this HUD.
	/// </summary>
	public void ShowCheckpointTime(float currentTime, float deltaTime)
	{
		GameObject goCheck = Instantiate(goCheckpointTime, transform);
		CheckpointTime check = goCheck.GetComponent<CheckpointTime>();
		check.SetCurrentTime(currentTime);
		check.SetDeltaTime(deltaTime);
	}
	
	
	/// <summary>
	/// Plays the coin sound and spawns three coin animations at 0, 0.3 and 0.7 seconds.
	/// </summary>
	public void AddCoins()
	{
		if(audioCoins.isActiveAndEnabled)
		{
			audioCoins.Play();
		}
		Invoke("LaunchCoinAnim", 0);
		Invoke("LaunchCoinAnim", 0.3f);
		Invoke("LaunchCoinAnim", 0.7f);
	}
	
	void LaunchCoinAnim()
	{
		Instantiate(goAddCoins, transform);
	}
	
	
	/// <summary>
	/// The count-up starts from currentC once Update's 3-second wait ends.
	/// </summary>
	public void SetCoinsEarn(int currentC, int earnC)
	{
		lastCoinsCount = 0;
		lastCoins = currentC;
		textCoins.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(lastCoins))+" <color=yellow><size=24>+"+earnC+"</size></color>";
		StepDrawCoins = 1;
	}
	
	
	public void SetCoins(float c)
	{
		textCoins.text = Utils.FormatSpaceNumber(Mathf.FloorToInt(c));
	}
	
	public void SetPenality(string msg, Color color)
	{
		//no stack
		penalityCount = 5;
		textPenalityTime.color = color;
		textPenalityTime.text = msg;
		textPenalityTime.gameObject.SetActive(true);
	}
	

	public void SetBonusNos()
	{
		//no stack
		bonusnosCount = 5;
		goBonusNos.SetActive(true);
	}


	public void SetCPNoNos(bool yes)
	{
		goCPNoNos.SetActive(yes);
	}
	
	public void ChangeSpeed()
	{
		changeSpeedCount = 5;
		goChangeSpeed.SetActive(true);
	}
	
	/// <summary>
	/// A count of 0 shows the no-fall message; anything higher shows the respawn count.
	/// </summary>
	public void SetInOneGo(int rs)
	{
		//doesn't fail
		if(rs == 0)
		{
			goInOneGo.text = "WITHOUT\nFAILLING";
		}
		else
		{
			goInOneGo.text = "<color=orange><size=20>RS: "+rs+"</size></color>";
		}
	}

}
