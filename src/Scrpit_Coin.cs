/*
 * Keeps the player's coin total: it loads the total from the PlayerPrefs key CoinGame in Awake and
 * writes it back after every change. addcoin doubles the amount when Controll_game's x2Coin flag
 * is set, starts a counting animation on the attached Text, and then saves. controll is fetched in
 * Start, so addcoin needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scrpit_Coin : MonoBehaviour {
    public static Scrpit_Coin instance;

	public int coin;

    private Controll_game controll;

    [SerializeField]
    private Text thisText;

    private int CoinNew;

    private void Awake()
    {
        instance = this;
        coin = PlayerPrefs.GetInt("CoinGame", 0);
    }

    // Use this for initialization
    void Start () {
        controll = Controll_game.instance;
        thisText = GetComponent<Text>();
        thisText.text = coin.ToString();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void saveCoin()
    {
        thisText.text = coin.ToString();
        PlayerPrefs.SetInt("CoinGame", coin);
        PlayerPrefs.Save();
    }

    public void addcoin(int addcoin)
    {
        if (controll.x2Coin)
        {
            CoinNew = addcoin * 2;
        }else
        {
            CoinNew = addcoin;
        }
        RunNumAnim(coin, coin + CoinNew);
        coin = coin + CoinNew;
        saveCoin();
    }

    public void RunNumAnim(int fromNum, int toNum)
    {
        // Stopping every coroutine keeps only one count running; a new gain cuts off the previous
        // count partway through.
        StopAllCoroutines();

        if (Mathf.Abs(toNum - fromNum) <= 20) 
            StartCoroutine(RunningNum(fromNum, toNum));        
        else
            StartCoroutine(RunningNum2(fromNum, toNum));
    }

    public IEnumerator RunningNum(int fromNum, int toNum)
    {
        thisText.text = fromNum.ToString();

        int total = toNum - fromNum;

        float timeToRun = 0.5f;
        int numPerRate = 1;

        int dir = total > 0 ? 1 : -1;
        // Counts one step per unit. For 5 to 8, rate is 3, so it shows 5, 6 and 7 for 0.5/3 s
        // each, then 8. Equal values skip the loop and show toNum at once.
        int rate = Mathf.Abs(total / numPerRate);

        for (int i = 0; i < rate; ++i)
        {             
            thisText.text = fromNum.ToString();
            yield return new WaitForSeconds(timeToRun / rate);
            fromNum = fromNum + numPerRate * dir;
        }

        thisText.text = toNum.ToString();
    }

    public IEnumerator RunningNum2(int fromNum, int toNum)
    {
        thisText.text = fromNum.ToString();

        int total = toNum - fromNum;

        float timeToRun = 0.5f;
        int rate = 10;
        // Integer division splits the change into ten steps. For 100 to 157 it steps by 5 for
        // about 0.5 s, and the last line then sets the text to 157.
        int numPerRate = total / rate;
        float waitT = timeToRun / rate;

        while (timeToRun > 0)
        {
            thisText.text = fromNum.ToString();

            yield return new WaitForSeconds(waitT);
            fromNum = fromNum + numPerRate;
            timeToRun = timeToRun - waitT;
        }
        thisText.text = toNum.ToString();
    }
}
