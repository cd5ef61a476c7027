using UnityEngine;

/// <summary>
/// The run's score and coins, the best score, and the car bought; saved through Saver.
/// </summary>
public class GameModel : Model
{
    private int m_score;
    private int m_coin;
    private int m_hiScore;
    private int m_coinNeed;

    public override string Name
    {
        get { return Consts.M_GameModel; }
    }

    public void Init()
    {
        m_score = 0;
        m_coin = 0;
        m_hiScore = Saver.GetHiScore();
    }

    public int Score
    {
        get { return m_score; }
        set
        {
            m_score = value;
            SendEvent(Consts.EV_UpdateScore, new ScoreArgs { Score = m_score, HiScore = m_hiScore });
        }
    }

    /// <summary>
    /// This run's coins; they join the saved total in EndGame.
    /// </summary>
    public int Coin
    {
        get { return m_coin; }
        set
        {
            m_coin = value;
            SendEvent(Consts.EV_UpdateCoin, new ScoreArgs { TotalCoins = Saver.GetCoin() });
        }
    }

    /// <summary>
    /// The price of the car asked for.
    /// </summary>
    public int CoinNeed
    {
        set { m_coinNeed = value; }
    }

    public bool HaveEnoughCoin
    {
        get
        {
            if (Saver.GetCoin() >= m_coinNeed)
                return true;
            SendEvent(Consts.EV_NoMoney);
            return false;
        }
    }

    /// <summary>
    /// Pays CoinNeed, makes the car owned and current, and tells of the coins left.
    /// </summary>
    public int NewRole
    {
        set
        {
            Saver.SetCoin(Saver.GetCoin() - m_coinNeed);
            Saver.SetRoleOwn(value, Singleton<Game>.Instance.StaticData.PlayerInfo[value].name);
            Saver.SetRole(value);
            SendEvent(Consts.EV_UpdateCoin, new ScoreArgs { TotalCoins = Saver.GetCoin() });
            SendEvent(Consts.EV_UpdataRole, new ScoreArgs { TotalCoins = Saver.GetCoin() });
            SendEvent(Consts.EV_Unlock, new UnlockArgs { id = value });
        }
    }

    public void EndGame()
    {
        if (m_score > m_hiScore)
        {
            m_hiScore = m_score;
            Saver.SetHiScore(m_hiScore);
        }
        Saver.SetCoin(Saver.GetCoin() + m_coin);
        SendEvent(Consts.E_End, new ScoreArgs { Score = m_score, HiScore = m_hiScore, TotalCoins = Saver.GetCoin() });
    }
}
