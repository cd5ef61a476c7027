/*
 * Adds the score change carried by a ScoreArgs to the model's score.
 */
using UnityEngine;

public class UpdateScoreCommand : Controller
{
    public override void Execute(object data)
    {
        GameModel model = GetModel<GameModel>();
        ScoreArgs args = (ScoreArgs)data;
        model.Score += args.ScoreChange;
    }
}
