// The combat view of the "Map" scene: the "CombatController" object (CombatController, EnemySpecialHoverController),
// the view it shows and hides, the prefabs the combat clones (skill buttons, dice, hearts, enemy skill boxes and
// cards, status icons) and the CombatIndicatorController on the HUD object. The main Map builder wires
// CombatController.gameController, .settingsScript and CombatIndicatorController.combatStatusTutorial.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class CombatView
{
    // CombatIndicatorController.indicatorSprites: index = the status id (CombatIndicatorController.bleed = 0 ...).
    // The names become the icons' object names and are found by GameObject.Find, so they must be unique in the scene.
    private static readonly string[] statuses =
    {
        "bleed", "staggered", "vulnerable", "horrified", "stoneSkin", "woundedRage", "decayingFlesh", "pestilence",
        "bloodthirst", "burninghatred", "madeofStone", "ahtiBlessing", "tapioBlessing", "nyyrikkiBlessing", "regeneration"
    };

    public static CombatController build(GameObject hudController)
    {
        // CombatController.Start, Update and the combat's coroutines run on this object: it stays active, outside the view.
        GameObject controllerObject = Scenes.node("CombatController");
        CombatController combat = controllerObject.AddComponent<CombatController>();
        EnemySpecialHoverController skillBoxes = controllerObject.AddComponent<EnemySpecialHoverController>();

        // Active now; GameController.Awake hides it, CombatController.startCombat shows it.
        GameObject view = Scenes.node("CombatView");
        combat.combatView = view;
        combat.backgroundImage = Scenes.image("CombatBackground", view);
        combat.playerImage = animated(Scenes.image("CombatPlayerImage", view).gameObject).GetComponent<Image>();
        combat.enemyImage = animated(Scenes.image("CombatEnemyImage", view).gameObject).GetComponent<Image>();

        combat.playerHealthText = Scenes.text("PlayerHealthText", view);
        combat.playerAttackText = Scenes.text("PlayerAttackText", view);
        combat.playerDefenseText = Scenes.text("PlayerDefenseText", view);
        combat.enemyHealthText = Scenes.text("EnemyHealthText", view);
        combat.enemyAttackText = Scenes.text("EnemyAttackText", view);
        combat.enemyDefenseText = Scenes.text("EnemyDefenseText", view);

        // Hearts of both sides go under one holder ("playerCombatHP"+i, "enemyHP"+i).
        combat.hpHolder = at(Scenes.node("CombatHpHolder", view), 60f, 1020f);
        combat.healthIconPrefab = healthIconPrefab();

        // Turn indicators: the top one's Image, the moving one's Image and Animator ("moveIndicator").
        combat.topTurnIndicator = Scenes.image("TopTurnIndicator", view).gameObject;
        combat.turnIndicator = animated(Scenes.image("TurnIndicator", view).gameObject);

        // Dice: thrown dice ("playerDie"+n, "enemyDie"+n) and hover dice go under the holders; the ghost dice and
        // the hover value preview the dice a skill would add.
        combat.diePrefab = diePrefab();
        combat.playerDieHolder = at(Scenes.node("PlayerDieHolder", view), 300f, 420f);
        combat.enemyDieHolder = at(Scenes.node("EnemyDieHolder", view), 1200f, 420f);
        combat.playerGhostDie1 = at(Scenes.image("PlayerGhostDie1", view).gameObject, 440f, 420f);
        combat.playerGhostDie2 = at(Scenes.image("PlayerGhostDie2", view).gameObject, 575f, 420f);
        combat.playerGhostHoverOverText = Scenes.text("PlayerGhostHoverOverText", view);
        combat.playerGhostHoverOverValueIndicator = Scenes.image("PlayerGhostHoverOverValueIndicator", view);

        // Sums, modifiers and the modifier values that fly to the sums (TMP + Animator "moveValue").
        combat.playerSumText = at(Scenes.text("PlayerSumText", view).gameObject, 400f, 300f).GetComponent<TextMeshProUGUI>();
        combat.enemySumText = at(Scenes.text("EnemySumText", view).gameObject, 1300f, 300f).GetComponent<TextMeshProUGUI>();
        combat.playerModifierText = Scenes.text("PlayerModifierText", view);
        combat.enemyModifierText = Scenes.text("EnemyModifierText", view);
        combat.playerModifierValue = animated(Scenes.text("PlayerModifierValue", view).gameObject);
        combat.enemyModifierValue = animated(Scenes.text("EnemyModifierValue", view).gameObject);

        // The winner's sum highlight: Image (colour) and Animator (bool "Animate"); CombatController.Start hides them.
        combat.playerSumHighlight = animated(Scenes.image("PlayerSumHighlight", view).gameObject);
        combat.enemySumHighlight = animated(Scenes.image("EnemySumHighlight", view).gameObject);

        // Shown only during a hit; its Image gets the hit's sprite.
        combat.hitIndicator = Scenes.image("HitIndicator", view).gameObject;
        combat.hitIndicator.SetActive(false);

        // The skill buttons ("skill1".."skill4") are cloned under attackHolder; the code hides and shows attackHolder
        // itself (the parent of the buttons' Animators) when the buttons fade.
        combat.attackPanel = Scenes.node("AttackPanel", view);
        combat.attackHolder = at(Scenes.node("AttackHolder", combat.attackPanel), 960f, 160f);
        combat.skillPrefab = skillPrefab();
        Button throwButton = Scenes.button("ThrowButton", combat.attackPanel, "Start attacking", combat.throwButtonAction);
        combat.throwButton = throwButton.gameObject;
        combat.throwButtonText = throwButton.GetComponentInChildren<TextMeshProUGUI>();
        // Shown by the turn when the player may throw.
        combat.throwButton.SetActive(false);
        // Covers the skill boxes in the tutorial fight.
        combat.skillBoxHider = Scenes.image("SkillBoxHider", view).gameObject;

        // The enemy's next skills: boxes cloned under "EnemySpecialHolder" (found by name), hovered for a card.
        at(Scenes.node("EnemySpecialHolder", view), 1300f, 950f);
        skillBoxes.enemySkillBoxPrefab = enemySkillBoxPrefab();

        // Status icons (CombatIndicatorController on the HUD object) and the panels their hover texts go to.
        GameObject affected = at(Scenes.node("AffectedBySkillHolder", view), 100f, 900f);
        GameObject affectedEnemy = at(Scenes.node("AffectedBySkillHolderEnemy", view), 1820f, 900f);
        CombatIndicatorController indicators = hudController.AddComponent<CombatIndicatorController>();
        indicators.indicatorHolder = Scenes.node("IndicatorHolder", affected);
        indicators.indicatorHolderEnemy = Scenes.node("IndicatorHolderEnemy", affectedEnemy);
        indicators.indicatorPrefab = indicatorPrefab();
        indicators.indicatorSprites = new List<Sprite>();
        foreach (string status in statuses)
        {
            indicators.indicatorSprites.Add(new Sprite { name = status });
        }

        // Values the inspector held: the sums' highlight colours; the speed modifiers are divisors (non-zero).
        combat.defenceSumColor = new Color(0.3f, 0.5f, 1f, 1f);
        combat.attackSumColor = new Color(1f, 0.3f, 0.3f, 1f);
        combat.waitTimeModifier = 1f;
        combat.indicatorAnimationTimeModifier = 1f;
        combat.valuesAnimationTimeModifier = 1f;
        combat.skillsAnimationTimeModifier = 1f;
        combat.takeDmgAnimationTimeModifier = 1f;
        combat.combatVictoryWait = 2f;
        return combat;
    }

    private static GameObject animated(GameObject go)
    {
        go.AddComponent<Animator>();
        return go;
    }

    private static GameObject at(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // Skill button: root Image, Button, Animator ("fadeIn"/"fadeOut"), EventTrigger (SkillButtonScript adds its
    // entries), SkillButtonScript. Children by index: 0 description, 1 attack dice, 2 attack modifier, 3 defence dice,
    // 4 defence modifier (TMP), 5 cooldown overlay with its child 0 Image (turns left), 6 Image (the skill's cooldown).
    private static GameObject skillPrefab()
    {
        GameObject button = Scenes.prefab("SkillButton");
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        button.AddComponent<EventTrigger>();
        button.AddComponent<SkillButtonScript>();
        Scenes.text("Description", button);
        Scenes.text("AttackDice", button);
        Scenes.text("AttackModifier", button);
        Scenes.text("DefenceDice", button);
        Scenes.text("DefenceModifier", button);
        GameObject cooldown = Scenes.node("CooldownOverlay", button);
        Scenes.image("CooldownTurnsLeft", cooldown);
        cooldown.SetActive(false);
        Scenes.image("Cooldown", button);
        return button;
    }

    // Die: root Image; the value TMP on a child, which the code moves to the sum and destroys.
    private static GameObject diePrefab()
    {
        GameObject die = Scenes.prefab("Die");
        die.AddComponent<Image>();
        Scenes.text("DieValue", die);
        return die;
    }

    // Heart: root Image (combat_ui_atlas_0, which CombatController.destroyHearts restores; _1 marks a lost heart);
    // child 0 the fill (hidden when lost), child 1 the glow with Animator (bool "GlowOn"), shown by the code for
    // the hearts the player has.
    private static GameObject healthIconPrefab()
    {
        GameObject heart = Scenes.prefab("CombatHeart");
        heart.AddComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Combat/combat_ui_atlas")
            .FirstOrDefault(s => s.name == "combat_ui_atlas_0");
        Scenes.image("HeartFill", heart, new Sprite { name = "heart_fill" });
        GameObject glow = animated(Scenes.node("HeartGlow", heart));
        glow.SetActive(false);
        return heart;
    }

    // Enemy skill box, tag "EnemySpecialHover": root Image (attack or defence box), EnemySpecialHover, child 0 the
    // skill name (TMP). Its OnMouseEnter/OnMouseExit are Unity mouse messages: a Collider makes them reach it.
    private static GameObject enemySkillBoxPrefab()
    {
        GameObject box = Scenes.prefab("EnemySkillBox", "EnemySpecialHover");
        box.AddComponent<Image>();
        EnemySpecialHover hover = box.AddComponent<EnemySpecialHover>();
        box.AddComponent<Collider>();
        hover.skillNameText = Scenes.text("EnemySkillName", box);
        hover.attackBox = new Sprite { name = "enemy_attack_box" };
        hover.defenceBox = new Sprite { name = "enemy_defence_box" };
        hover.enemySkillCardPrefab = enemySkillCardPrefab();
        return box;
    }

    // The card shown while a box is hovered: children 0 description, 1 attack dice, 2 attack modifier,
    // 3 defence dice, 4 defence modifier, 5 name (TMP each).
    private static GameObject enemySkillCardPrefab()
    {
        GameObject card = Scenes.prefab("EnemySkillCard");
        Scenes.text("Description", card);
        Scenes.text("AttackDice", card);
        Scenes.text("AttackModifier", card);
        Scenes.text("DefenceDice", card);
        Scenes.text("DefenceModifier", card);
        Scenes.text("SkillName", card);
        return card;
    }

    // Status icon: root Image and CombatIndicatorScript, whose hover text is a clone of hoverOverPrefab
    // (root RectTransform, child 0 RectTransform with the TMP).
    private static GameObject indicatorPrefab()
    {
        GameObject icon = Scenes.prefab("StatusIcon");
        icon.AddComponent<Image>();
        CombatIndicatorScript script = icon.AddComponent<CombatIndicatorScript>();
        GameObject hoverText = Scenes.prefab("StatusHoverText");
        Scenes.text("StatusText", hoverText);
        script.hoverOverPrefab = hoverText;
        return icon;
    }
}
