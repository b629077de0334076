// The skill tree of the "Map" scene: "SkillsController" (SkillController) and the canvas "SkillsCanvas" with the skill
// categories (SkillCategoryController, tag "SkillCategory"), their skills (SingleSkill), the chosen-skill dots, the
// unlock points, the two popups, and the Resources prefab "Prefabs/SkillCard" shown on hover. MapScene wires
// masterCanvas and makes the skill button; build() runs before "GameController" is made, so that the categories and
// skills wake while the canvas is still active (GameController.Awake deactivates it).
using UnityEngine;
using UnityEngine.UI;

public static class SkillTree
{
    public static SkillController build()
    {
        // Every controller's Start runs later, when GameController.Update or the skill button opens the canvas; only
        // SkillController itself is outside it, for GameObject.Find("SkillsController") while the tree is hidden.
        SkillController controller = Scenes.node("SkillsController").AddComponent<SkillController>();

        // SkillController.toggleView: an Animator in children ("Appear"/"Disappear"); SingleSkill.OnMouseEnter puts the card
        // under Find("SkillsCanvas").
        GameObject canvas = Scenes.node("SkillsCanvas");
        canvas.AddComponent<Animator>();
        controller.skillsCanvas = canvas;
        controller.unlockPointsText = Scenes.text("UnlockPointsText", canvas);
        controller.attPointsHolder = pointsHolder("AttPointsHolder", canvas);
        controller.defPointsHolder = pointsHolder("DefPointsHolder", canvas);

        // Tiers in SkillCategoryController.setSkillsAvailable: skill 0 opens skills 1 and 2, which open 3 and 4. Skill ids
        // are category, tier, branch (1 defence, 2 attack; tier 1 has one skill).
        category(canvas, 0, "Basic Skills", new[] { 1, 2, 3, 4, 5, 6 });
        category(canvas, 1, "Category 1", new[] { 111, 121, 122, 131, 132 });
        category(canvas, 2, "Category 2", new[] { 211, 221, 222, 231, 232 });
        category(canvas, 3, "Category 3", new[] { 312, 321, 322, 331, 332 });
        category(canvas, 4, "Category 4", new[] { 412, 421, 422, 431, 432 });

        // SkillCategoryController.Awake finds both popups (active then) and its Start hides them. Nothing in the code hides
        // them afterwards: their buttons do, as the inspector's OnClick (GameObject.SetActive(false)).
        GameObject notice = Scenes.node("SkillNoticePopup", canvas);
        Scenes.text("NoticeText", notice);
        Scenes.button("NoticeOkButton", notice, "OK", () => notice.SetActive(false));

        // First TMP in children = the message; child 2 = confirm, child 3 = cancel.
        GameObject confirmation = Scenes.node("SkillConfirmationPopup", canvas);
        Scenes.text("ConfirmationText", confirmation);
        Scenes.image("ConfirmationFrame", confirmation);
        Scenes.button("ConfirmButton", confirmation, "Learn", () => confirmation.SetActive(false));
        Scenes.button("CancelButton", confirmation, "Cancel", () => confirmation.SetActive(false));

        skillCard();
        return controller;
    }

    // Children 0..3 with an Image: the dots of chosen skills (SkillController.Start, handleSkillChosenDots).
    private static GameObject pointsHolder(string name, GameObject parent)
    {
        GameObject holder = Scenes.node(name, parent);
        for (int i = 1; i <= 4; i++)
        {
            Scenes.image(name.Replace("Holder", "") + i, holder);
        }
        return holder;
    }

    // "CategoryPanel (n)": "Basic Skills" has its skills as children 0..5, the others as children 1..5 after the name;
    // categoryName is the first TMP in children (the basic panel's name comes after its skills).
    private static void category(GameObject canvas, int index, string nameString, int[] skillIds)
    {
        GameObject panel = Scenes.node("CategoryPanel (" + index + ")", canvas, "SkillCategory");
        panel.AddComponent<SkillCategoryController>().nameString = nameString;
        bool basic = nameString == "Basic Skills";
        if (!basic)
        {
            Scenes.text("CategoryName", panel);
        }
        foreach (int id in skillIds)
        {
            skill(panel, id);
        }
        if (basic)
        {
            Scenes.text("CategoryName", panel);
        }
    }

    // A SingleSkill: child 0 the icon, child 1 the lock (sprites set by SingleSkill.Start), a Button calling onClick, and
    // the hover card through an EventTrigger (OnMouseEnter/OnMouseExit are public methods, not messages, on UI).
    private static void skill(GameObject panel, int id)
    {
        GameObject go = Scenes.node("Skill" + id, panel);
        SingleSkill skill = go.AddComponent<SingleSkill>();
        skill.skillId = id;
        Scenes.image("Icon", go);
        Scenes.image("Lock", go);
        go.AddComponent<Button>().onClick.AddListener(skill.onClick);
        Scenes.hover(go, skill.OnMouseEnter, skill.OnMouseExit);
    }

    // Resources "Prefabs/SkillCard" (SingleSkill.OnMouseEnter): root Image = card base, children 0..4 a TMP each
    // (description, attack dice, attack modifier, defence dice, defence modifier), child 5 an Image (cooldown number).
    private static void skillCard()
    {
        GameObject card = Scenes.prefab("SkillCard");
        card.AddComponent<Image>();
        foreach (string name in new[] { "Description", "AttackDice", "AttackModifier", "DefenceDice", "DefenceModifier" })
        {
            Scenes.text(name, card);
        }
        Scenes.image("Cooldown", card);
        Engine.prefabs["Prefabs/SkillCard"] = card;
    }
}
