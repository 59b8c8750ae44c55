/*
 * Finds the Game component on the object tagged Game at Start, then logs game-over offer clicks as
 * analytics events labelled with offerStr.
 */
using UnityEngine;

[System.Serializable]
public class BtnGameOverOfferGA : MonoBehaviour
{
    Game game;

    public virtual void Start()
    {
        game = (Game)(GameObject.FindGameObjectWithTag("Game").GetComponent("Game"));
    }

    public virtual void SendGAEvent(string offerStr)
    {
        game.manager.GALogEvent("GameOver Offer Click", offerStr, string.Empty, 0);
    }
}
