/*
 * Assembles an Encounter step by step through setter calls and hands it out via build, while also
 * acting directly on the scene's EncounterController: empty button labels hide that button, and
 * consequence or combat indicators are attached to the controller's buttons. Setters all write
 * into one encounter object, but the controller-side effects happen at call time rather than when
 * build is called.
 */
using UnityEngine;

public class EncounterBuilder
{
    private Encounter encounter;
    private EncounterController controller;

    //Initializers
    public EncounterBuilder()
    {
        encounter = new Encounter();
        // A GameObject named EncounterController carrying an EncounterController component must
        // exist when the builder is created; otherwise Find returns null and GetComponent throws.
        controller = GameObject.Find("EncounterController").GetComponent<EncounterController>();
    }
    
    public void setId(int id)
    {
        encounter.id = id;
    }

    public void setTitle(string title)
    {
        encounter.title = title;
    }

    public void setFlavourText(string text)
    {
        encounter.flavourText = text;
    }

    public void setBtn1(string text)
    {
        // An empty label hides the first button on the controller right away and leaves btn1Txt at
        // its default space; null does not equal string.Empty, so it is stored as the label. The
        // other three button setters follow the same pattern.
        if (text == string.Empty)
        {
            controller.btn1.SetActive(false);
        }
        else
        {
            encounter.btn1Txt = text;
        }
    }

    public void setBtn2(string text)
    {
        if (text == string.Empty)
        {
            controller.btn2.SetActive(false);
        }
        else
        {
            encounter.btn2Txt = text;
        }
    }

    public void setBtn3(string text)
    {
        if (text == string.Empty)
        {
            controller.btn3.SetActive(false);
        }
        else
        {
            encounter.btn3Txt = text;
        }
    }

    public void setBtn4(string text)
    {
        if (text == string.Empty)
        {
            controller.btn4.SetActive(false);
        }
        else
        {
            encounter.btn4Txt = text;
        }
    }

    public void setImage(string imageName)
    {
        // Resources.Load resolves this path, given without file extension, under a Resources
        // folder; a missing asset leaves the sprite null.
        string finalPath = "Sprites/Encounters/" + imageName;

        try
        {
            Sprite sprite = Resources.Load<Sprite>(finalPath);
            encounter.sprite = sprite;
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    public Sprite setEnemyImage(string imageName)
    {
        string finalPath = "Sprites/Creatures/" + imageName;

        // Returns the sprite instead of storing it, so the enemy-building overload of setEnemy can
        // place it on the new enemy.
        Sprite sprite = Resources.Load<Sprite>(finalPath);
                
        return sprite;
    }

    public void setEnemy(int enemyId, string enemyName, int enemyHealth, int enemyAttackStat, int enemyDefenseStat, int enemyAttDice,
        int enemyDefDice, int staticAttBonEnemy, int staticDefBonEnemy, string imageName)
    {
        //Create enemy manually       
        EnemyLibrary.Enemy enemy = new EnemyLibrary.Enemy
            {
                id = enemyId,
                name = enemyName,
                image = setEnemyImage(imageName),
                health = enemyHealth,
                attackStat = enemyAttackStat,
                defenseStat = enemyDefenseStat,
                attackDice = enemyAttDice,
                defenseDice = enemyDefDice,
                staticAttackBonus = staticAttBonEnemy,
                staticDefenseBonus = staticDefBonEnemy
            };

        setEnemy(enemy);
    }

    public void setEnemy(EnemyLibrary.Enemy enemy)
    {
        encounter.enemy = enemy;
    }

    internal void isCombat(bool combat)
    {
        encounter.isCombat = combat;
    }

    public Encounter build()
    {
        // Returns the same instance each time rather than a copy, so setter calls made after build
        // still change the returned encounter.
        return encounter;
    }

    internal void addButtonConsequence(int buttonNum, EncounterController.EncounterConsequenceIndicator special, int value)
    {
        // Button numbers 1 to 4 pick the controller's matching button; any other number does
        // nothing.
        switch (buttonNum)
        {
            case 1:
                controller.createConsequenceIndicator(controller.btn1, special, value);
                break;
            case 2:
                controller.createConsequenceIndicator(controller.btn2, special, value);
                break;
            case 3:
                controller.createConsequenceIndicator(controller.btn3, special, value);
                break;
            case 4:
                controller.createConsequenceIndicator(controller.btn4, special, value);
                break;

        }
    }

    internal void addLeadsToCombat(int buttonNum, bool showIcon = true)
    {
        // The encounter is marked as combat before the switch, so this happens even when buttonNum
        // matches no button.
        isCombat(true);

        switch (buttonNum)
        {
            case 1:
                controller.createCombatIndicator(controller.btn1, showIcon);
                break;
            case 2:
                controller.createCombatIndicator(controller.btn2, showIcon);
                break;
            case 3:
                controller.createCombatIndicator(controller.btn3, showIcon);
                break;
            case 4:
                controller.createCombatIndicator(controller.btn4, showIcon);
                break;
        }
    }    
}
