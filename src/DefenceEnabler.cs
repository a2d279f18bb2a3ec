/*
 * On each game start, enables or disables a component depending on how many of a defense power-up
 * the player owns in the store inventory.
 */
using UnityEngine;
using Soomla.Store;

public class DefenceEnabler : IGameStart
{

    public Behaviour component;
    public bool isMeteorDefense;

    protected override void GameStart()
    {
        string defense;
        if (isMeteorDefense)
        {
            defense = MinikAssets.powerUpIds[POWERUPS.METEOR_DEFENCE];
        }
        else
        {
            defense = MinikAssets.powerUpIds[POWERUPS.OBSTICLE_DEFENCE];
        }
        int balance = StoreInventory.GetItemBalance(defense);
        // Meteor defense is on when at least one is owned; obstacle defense is the reverse, on
        // only when the balance is zero or less.
        if (isMeteorDefense)
        {
            component.enabled = (balance > 0);
        }
        else
        {
            component.enabled = (balance <= 0);
        }
    }


}
