using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/**
 * EncounterConsequenceLibrary.cs - Class that holds all the possible encounter consequences
 * 
 * LAST EDIT: October 28th, 2020
 * 
 * NOTES:
 *  - This is a library of all the various encounter consequences for the game. Each consequence is denoted by an enumeration, ie. Gods.Ahti, and then used within a switch statement.
 *  - If multiple Encounters use the same consequence, only its enumeration constant is used and called from the switch statement.
 */

public class EncounterConsequenceLibrary
{
    /// <summary>
    /// All the Finnish Gods 
    /// </summary>
    public enum Gods
    {
        Ahti,
        Tapio,
        Nyyrikki
    }

    /// <summary>
    /// All the various stats the player has.
    /// </summary>
    public enum Stat
    {
        Health,
        Hunger,
        Warmth
    }

    //Controller Variables
    public EncounterController controller;
    public CombatController combatController;
    public PlayerStatistics playerStats;

    ////////////////////////////////////////////////////////////////////
    //----------------------- HUNGER/WARMTH/HEALTH 
    ////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Remove a specific amount of stat from the player
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="stat"></param>
    public void removeStat(int amount, Stat stat)
    {
        switch (stat)
        {
            case Stat.Health:
                for (int i = 0; i < amount; i++)
                {
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHealth(1);
                }
                break;
            case Stat.Hunger:
                for (int i = 0; i < amount; i++)
                {
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHunger(1);
                }
                GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                break;
            case Stat.Warmth:
                GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeWarmth(amount);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Remove a random amount of a stat from the player.
    /// </summary>
    /// <param name="goodResultThreshold"></param>
    /// <param name="stat"></param>
    /// <param name="goodAmount"></param>
    /// <param name="badAmount"></param>
    public void removeRandomStatAmount(int goodResultThreshold, Stat stat, int goodAmount, int badAmount)
    {
        int d6 = DiceRoller.rng.rollD6Int();
        if (d6 >= goodResultThreshold)
        {
            switch (stat)
            {
                case Stat.Health:
                    for (int i = 0; i < goodAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHealth(1);
                    }
                    break;
                case Stat.Hunger:
                    for (int i = 0; i < goodAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHunger(1);
                    }
                    GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                    break;
                case Stat.Warmth:
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeWarmth(goodAmount);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (stat)
            {
                case Stat.Health:
                    for (int i = 0; i < badAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHealth(1);
                    }
                    break;
                case Stat.Hunger:
                    for (int i = 0; i < badAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeHunger(1);
                    }
                    GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                    break;
                case Stat.Warmth:
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeWarmth(badAmount);
                    break;
                default:
                    break;
            }
        }
    }

    ////////////////////////////////////////////////////////////////////
    //-----------------------  GODS
    ////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Remove favour with a God.
    /// </summary>
    /// <param name="god"></param>
    /// <param name="amount"></param>
    public void removeFavour(Gods god, int amount)
    {
        controller.flavourTextHolder.text += "\nYou've lost " + amount + " favour with " + god + ".";
        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().removeFavour(god, amount);
    }

    /// <summary>
    /// Add a specified amount of a stat to the player
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="stat"></param>
    public void addStat(int amount, Stat stat)
    {
        switch (stat)
        {
            case Stat.Health:
                for(int i = 0; i < amount; i++)
                {
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHealth(1);
                }
                break;
            case Stat.Hunger:
                for (int i = 0; i < amount; i++)
                {
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHunger(1);
                }
                GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                break;
            case Stat.Warmth:
                GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addWarmth(amount);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Add a random amount of a stat to the player
    /// </summary>
    /// <param name="goodResultThreshold">The d6 roll required for the good result</param>
    /// <param name="stat"></param>
    /// <param name="goodAmount">the amount added on a good result</param>
    /// <param name="badAmount">the amount added on a bad result</param>
    public void addRandomStatAmount(int goodResultThreshold, Stat stat, int goodAmount, int badAmount, string goodMessage, string badMessage, Sprite goodSprite, Sprite badSprite)
    {
        int d6 = DiceRoller.rng.rollD6Int();
        if (d6 >= goodResultThreshold)
        {
            controller.imageHolder.sprite = goodSprite;
            controller.flavourTextHolder.text = goodMessage;
            switch (stat)
            {
                case Stat.Health:
                    for (int i = 0; i < goodAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHealth(1);
                    }
                    break;
                case Stat.Hunger:
                    for (int i = 0; i < goodAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHunger(1);
                    }
                    GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                    break;
                case Stat.Warmth:
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addWarmth(goodAmount);
                    break;
                default:
                    break;
            }
        }
        else
        {
            controller.imageHolder.sprite = badSprite;
            controller.flavourTextHolder.text = badMessage;
            switch (stat)
            {
                case Stat.Health:
                    for (int i = 0; i < badAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHealth(1);
                    }
                    break;
                case Stat.Hunger:
                    for (int i = 0; i < badAmount; i++)
                    {
                        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addHunger(1);
                    }
                    GameObject.Find("GameController").GetComponent<GameController>().updateFoodIcons();
                    break;
                case Stat.Warmth:
                    GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addWarmth(badAmount);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Add favour with a God
    /// </summary>
    /// <param name="god"></param>
    /// <param name="amount"></param>
    public void addFavour(Gods god, int amount)
    {
        controller.flavourTextHolder.text += "\nYou've gained " + amount + " favour with " + god + ".";
        GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().addFavour(god, amount);
    }

    public void dealDamageToElk()
    {
        GameObject.Find("CombatController").GetComponent<CombatController>().elkTakenDamageCount++;
    }
}
