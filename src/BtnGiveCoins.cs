/*
 * A button that shrinks to 90% of its starting scale while pressed. It returns to full size on
 * release or when the pointer leaves, and a completed click adds 100 tokens.
 */
using UnityEngine;

[System.Serializable]
public class BtnGiveCoins : MonoBehaviour
{
    public Game game;
    public Vector3 initialSize;
    
    public virtual void Start()
    {
        initialSize = transform.localScale;
    }
    
    
    public virtual void OnMouseDown()
    {
        transform.localScale = initialSize * 0.9f;
    }
    
    public virtual void OnMouseUpAsButton()
    {
        transform.localScale = initialSize;
        game.AddTokens(100);
    }
    
    public virtual void OnMouseExit()
    {
        transform.localScale = initialSize;
    } 

}
