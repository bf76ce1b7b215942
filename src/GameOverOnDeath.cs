/*
 * Ends the game through the PrimaryOverseer when the unit dies or is removed, reporting a win or a
 * loss according to victory.
 */
using UnityEngine;

public class GameOverOnDeath : MonoBehaviour
{
    public BasicUnit target;
    public bool victory=true;

    private void Start()
    {
        if (target == null) { target = GetComponent<BasicUnit>(); }
        target.OnDeath += GameOver;
        target.OnRemove += GameOver;
    }

    void GameOver()
    {
        PrimaryOverseer.instance.GameOver(victory);
    }

}
