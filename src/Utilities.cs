/*
 * A persistent helper that turns score, coin, game-over and spawn requests into framework events,
 * doubling score and coin amounts while the double-score flag is set. Bonus sends the crossing and
 * bonus events, then adds 5 coins.
 */
using UnityEngine;

public class Utilities : ApplicationBase<Utilities>
{
    private bool doubleScore;

    void Start ()
	{
		//Change quit behaviour 保留脚本并不中止
		DontDestroyOnLoad (gameObject);
	}

    public void setDouble(bool isDouble)
    {
        doubleScore = isDouble;
    }
    public bool getDouble()
    {
        return doubleScore;
    }

	//更新分数
	public void UpdateScore (int num)
	{
        if (doubleScore)
        {
            // Adding num to itself doubles it, so a change of 3 becomes 6.
            num += num;
        }
        ScoreArgs args = new ScoreArgs{ScoreChange = num};
		SendEvent("E_UpdateScore", args);	
	}

    public void UptateCoin(int num)
    {
        if (doubleScore)
        {
            num += num;
        }
        
        ScoreArgs args = new ScoreArgs { CoinChanged = num};
        SendEvent("E_UpdateCoin", args);
    }
    //游戏结束
    public void OnGameOver()
    {
        SendEvent("E_GameOver");
    }

    public void AddGameObject(string eventName, object data)
    {
        SendEvent(eventName, data);
    }

    public void Bonus()
    {
        SendEvent("E_OnceCross");
        SendEvent("E_Bonus");
        // With double score on, this becomes 10 coins.
        UptateCoin(5);
 
    }
}
