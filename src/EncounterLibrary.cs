/*
 * Turns an integer encounter id into a configured Encounter by driving one EncounterBuilder
 * through setter calls and returning builder.build(). getEncounterWithId first stamps the id. A
 * switch then picks the case that sets the title, flavour text, up to four button labels,
 * per-button consequences, combat flags, image key and, for fights, an enemy taken from
 * EnemyLibrary.Instance. setBasicCombatOptions supplies the shared attack, battle cry and defend
 * menu on buttons 1 to 3 for fight cases, which then set button 4 themselves. Ids without a case
 * reach a logged placeholder encounter instead of throwing, and every call on one library writes
 * into the same builder field.
 */
using UnityEngine;
using static EncounterController;

/// <summary>
/// Holds no table of encounters. Each one is assembled on demand inside getEncounterWithId, so
/// adding an encounter means adding a case label. Editing a case's text, numbers or enemy changes
/// what the next request for that id produces, and no other code in this class caches a result.
/// </summary>
public class EncounterLibrary
{
	/// <summary>
	/// The single builder this library writes into, shared by setBasicCombatOptions and every
	/// branch of getEncounterWithId. Because both methods configure the same instance,
	/// setBasicCombatOptions is meant to run inside a case, after setId and before that case's
	/// build call, so its buttons end up in the encounter being built.
	/// </summary>
	private EncounterBuilder builder;

	/// <summary>
	/// The builder is created once per library object, not once per request. Each EncounterLibrary
	/// therefore has its own builder field, while successive getEncounterWithId calls on the same
	/// object reuse one instance and overwrite its settings case by case.
	/// </summary>
	public EncounterLibrary()
    {
		builder = new EncounterBuilder();
	}

	/// <summary>
	/// Fills button slots 1 to 3 with the standard fight menu and flags all three with
	/// addLeadsToCombat(n, true), so any of them goes to combat. It never touches button 4, which
	/// is why every caller sets button 4 immediately afterwards. Examples are string.Empty for a
	/// plain fight, or "Hand over some food" in cases 80 and 370.
	/// </summary>
	private void setBasicCombatOptions()
	{
		// Attack gets no stat consequence at all. Its only setting is the combat flag on the next
		// line, which makes it the neutral choice between the two trade-off buttons that follow.
		builder.setBtn1("Attack");
		builder.addLeadsToCombat(1, true);
		builder.setBtn2("Battle cry");
		// Battle cry trades defence for offence. Button 2 gets defenseMod -1 and attackMod +1, so
		// the two modifiers sum to zero: the choice shifts one point from defence to attack rather
		// than adding a point overall.
		builder.addButtonConsequence(2, EncounterConsequenceIndicator.defenseMod, -1);
		builder.addButtonConsequence(2, EncounterConsequenceIndicator.attackMod, 1);
		builder.addLeadsToCombat(2, true);
		builder.setBtn3("Prepare your defences");
		// Prepare your defences mirrors button 2 with defenseMod +1 and attackMod -1. Keeping the
		// pair symmetric means neither stance raises the combined total of the two modifiers; if
		// one side changes, the other should be rebalanced to keep that property.
		builder.addButtonConsequence(3, EncounterConsequenceIndicator.defenseMod, 1);
		builder.addButtonConsequence(3, EncounterConsequenceIndicator.attackMod, -1);
		builder.addLeadsToCombat(3, true);
	}
	/// <summary>
	/// Builds the Encounter for one id. It writes the id, configures the shared builder through the
	/// matching case and calls build once at that case's end. Every branch, default included, ends
	/// in return builder.build(), so no path leaves the method without calling build. Any int
	/// without a matching label, including 0 and negative values, reaches the default branch.
	/// </summary>
	public Encounter getEncounterWithId(int id) {
        // The id is written before the switch, so it applies on every branch. This includes the
        // default placeholder, which therefore carries the id that was requested rather than a
        // fixed one.
        builder.setId(id);
		// Labels are matched by value, not by position, so source order has no effect. 343 sits
		// before 341, 650 sits between 73 and 80, and 5261 follows 526. Four-digit labels such as
		// 3411, 4011, 6111 or 6121 are ordinary distinct ids, and the compiler rejects a
		// duplicated label, so each id maps to exactly one case.
		switch (id)
		{
			case 10:
				// Gather berries
				// Thank the Gods
				builder.setTitle("Peaceful grove");
				builder.setFlavourText("You see a beautiful opening in the middle of a dense forest.");
				builder.setBtn1("Gather berries");
				// The first argument of addButtonConsequence names the button, using the same 1 to
				// 4 numbering as setBtn1 to setBtn4. Here each button carries one entry: button 1
				// food +2, button 2 health +1, and button 3 defenseMod +1.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 2);
				builder.setBtn2("Build a campfire");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 1);
				builder.setBtn3("Thank the Gods");
				builder.addButtonConsequence(3, EncounterConsequenceIndicator.defenseMod, 1);
				// Button 4 is set to string.Empty here, as in most cases, which is how this file
				// expresses an unused slot. Only a few cases, such as 80, 370 and 610, put a label
				// in the fourth slot.
				builder.setBtn4(string.Empty);
				builder.setImage("en_sisu_forest_01");
				return builder.build();
			case 20:
				// Give him a fair meal
				// Give him some food
				// Tell him to go away
				builder.setTitle("Starving earthfolk");
				builder.setFlavourText("A ragged earthfolk approaches you and begs for something to eat.");
				builder.setBtn1("Give him a fair meal");
				// Both giving options cost food and grant health in equal amounts. A fair meal is
				// food -2 and health +2, and some food is food -1 and health +1. Button 3 gets no
				// consequence, so refusing changes nothing in this case's data.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, -2);
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 2);

				builder.setBtn2("Give him some food");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.food, -1);
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 1);

				builder.setBtn3("Tell him to go away");
				builder.setBtn4(string.Empty);
				builder.setImage("en_earthfolk_rocks_01");
				return builder.build();
			case 30:
				// Combat
				builder.setTitle("Wolf attack");
				builder.setFlavourText("A lone wolf has caught your scent.");
				// This case shows the fight pattern. It calls setBasicCombatOptions, blanks button
				// 4, sets an image and fetches an enemy from EnemyLibrary.Instance. Cases 112,
				// 170, 190, 201, 240, 250, 271, 280 and 580 follow the same shape with different
				// enemy getters, so a change to the fight menu reaches all of them through that
				// one helper.
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_wolf_rocks_01");
				// The enemy is fetched from the EnemyLibrary instance while this case runs. It is
				// therefore obtained each time the encounter is requested, not when the library
				// object is constructed.
				builder.setEnemy(EnemyLibrary.Instance.getWolfEnemy());
				return builder.build();
			case 40:
				//Fishing
				builder.setTitle("Fishing");
				builder.setFlavourText("This looks like a promising area to catch some fish.");
				builder.setBtn1("Fish");
				// This fishing spot uses the random indicator with an amount of 0, unlike case
				// 140, which grants a fixed food +4. Case 660 repeats this case's title, text,
				// image and random consequence under another id, so a change to one fishing spot
				// may need mirroring in the other.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_fishing_01");
				return builder.build();
			case 50:
				// Ids 50 and 51 form a two-step scene by their text. 50's single button has no
				// consequence or combat flag. 51 adds addLeadsToCombat(1, false) and sets the
				// enemy returned by getNakkiEnemy.
				builder.setTitle("Lady of the lake");
				builder.setFlavourText("A fair water maiden sits upon a rock in the lake. Maybe she knows something about her lost sisters.");
				builder.setBtn1("Ask her about the disappearing water maidens");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_nakki_01");
				return builder.build();
			case 51:
				//Walk closer
				builder.setTitle("Lady by the lake");
				builder.setFlavourText("“I can't quite hear you. Come closer, handsome.”");
				builder.setBtn1("Walk closer");
				// The combat flag is passed false here, while most combat buttons pass true. The
				// same false argument appears in 310, in button 2 of 3411, in 430 to 480 and in
				// 690. Keeping that list in mind lets a change to the meaning of the flag be
				// applied consistently across all of those ids.
				builder.addLeadsToCombat(1, false);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setEnemy(EnemyLibrary.Instance.getNakkiEnemy());
				return builder.build();
			case 60:
				//Sacered stones, no combat
				builder.setTitle("The Sacred Stones");
				builder.setFlavourText("“The Sacred Stones, a most promising site to witness the presence of the Gods.”");
				// This label has a leading and a trailing space, as do many Continue buttons
				// below, while cases 62, 491, 540 and 551 pass "Continue" without them. The
				// strings reach the builder exactly as written, so these are different values.
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_sacredstones_01");
				// isCombat(false) is called in 60 to 62, 70 to 72, 220 to 222, 230, 260 and 270.
				// isCombat(true) is called in 73, 650, 240, 250, 261 and 271. Most other cases,
				// including several with enemies and combat buttons, do not call isCombat at all.
				builder.isCombat(false);
				return builder.build();
			case 61:
				//Sacered stones, no combat
				builder.setTitle("The Sacred Stones");
				builder.setFlavourText("“With the right elixir, even a commoner like you can visit the realm of the Gods.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_01");
				builder.isCombat(false);
				return builder.build();
			case 62:
				//Sacered stones, no combat
				builder.setTitle("The Sacred Stones");
				builder.setFlavourText("“Here, have a sip. It should be perfectly safe...”");
				builder.setBtn1("Continue");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_bottle_01");
				builder.isCombat(false);
				return builder.build();
			case 70:
				//Forest, No combat
				builder.setTitle("A mysterious old lady");
				builder.setFlavourText("“I sense the torment of your family.\n Only <b>Sampo</b>, a treasure of endless riches and nourishment can save your loved ones.”");
				builder.setBtn1("“Who are you? How do you know that?”");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 71:
				//Forest, No combat
				builder.setTitle("A mysterious old lady");
				builder.setFlavourText("“Those are questions for another time. \n Follow my guidance and you might find what you seek.”");
				builder.setBtn1("Accept");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 72:
				//Forest, No combat
				builder.setTitle("A mysterious old lady");
				builder.setFlavourText("“You’re going to need powerful allies\n to find the fragments of Sampo.\n We must travel west to the <b>Sacred Stones.</b>”");
				builder.setBtn1("Accept");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 73:
				builder.setTitle("A mysterious old lady");
				builder.setFlavourText("“Something is disturbing the wildlife.\n We have no choice but to defend ourselves.”");
				builder.setBtn1(" Continue ");
				// Cases 73 and 650 are configured alike apart from title and text. Each has one
				// Continue button flagged for combat, the getEasyWolfEnemy enemy and
				// isCombat(true), so a change to one of these fight setups may need repeating in
				// the other.
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.setEnemy(EnemyLibrary.Instance.getEasyWolfEnemy());
				builder.isCombat(true);
				return builder.build();
			// Id 650 is listed out of numeric order, between 73 and 80. This has no effect on
			// lookup, because the switch matches the value itself.
			case 650:
				builder.setTitle("Shaman");
				builder.setFlavourText("“Wait, I can feel another presence...”\n\n “I think that earlier wolf was not alone after all.”");
				builder.setBtn1(" Continue ");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.setEnemy(EnemyLibrary.Instance.getEasyWolfEnemy());
				builder.isCombat(true);
				return builder.build();
			case 80:
				//Forest, combat
				builder.setTitle("Earthfolk robber");
				builder.setFlavourText("A hostile earthfolk blocks your path. Determined to steal all your possessions, \n it won’t stop the onslaught until one of you perishes.");
				setBasicCombatOptions();
				// Button 4 adds a non-combat option that costs food -2. It is set after
				// setBasicCombatOptions, so it sits beside the three fight buttons rather than
				// replacing one. Case 370 configures the same four buttons with a different image
				// and with flavour text that ends in two periods.
				builder.setBtn4("Hand over some food");
				builder.addButtonConsequence(4, EncounterConsequenceIndicator.food, -2);
				builder.setImage("en_earthfolk_forest_02");
				builder.setEnemy(EnemyLibrary.Instance.getEarthFolkRobber());
				return builder.build();
			case 81:
				//Forest, combat
				builder.setTitle("Earthfolk robber");
				// The text describes having nothing to give, so this case reads as the
				// continuation when the food offer of case 80 cannot be paid. Its one Attack
				// button is flagged for combat. Case 371 plays the same role for case 370.
				builder.setFlavourText("You realize you don't have anything to share and you try to explain it. The robber has no patience and attacks you!");
				builder.setBtn1("Attack");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_earthfolk_forest_02");
				return builder.build();
			case 90:
				//Hunt
				//Follow the tracks further
				builder.setTitle("Rabbit hunt");
				builder.setFlavourText("You notice fresh tracks in the grass. There are rabbits nearby.");
				builder.setBtn1("Follow the tracks");
				// Following the tracks records a food consequence with an amount of 0. The hunts
				// in 180, 510 and 670 start the same way. Their shooting steps (91, 92, 181, 182,
				// 511, 671) instead use the random indicator, also with 0.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_forest_01");
				return builder.build();
			case 91:
				//hunt1
				//Shoot a rabbit with bow
				builder.setTitle("Rabbit hunt");
				builder.setFlavourText("You carefully sneak up on the unaware young rabbit.");
				builder.setBtn1("Shoot a rabbit with a bow");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_rabbit_forest_01");
				return builder.build();
			case 92:
				//hunt2
				//Shoot a rabbit with bow
				builder.setTitle("Rabbit hunt");
				builder.setFlavourText("You carefully sneak up on the adult rabbit.");
				builder.setBtn1("Shoot a rabbit with a bow");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_rabbit_forest_01");
				return builder.build();
			case 100:
				//Wisp start
				//Follow
				//Do not follow
				builder.setTitle("Will of the wisp");
				builder.setFlavourText("A flicker of light draws your attention. Blue flames swirl in the distance.");
				builder.setBtn1("Follow the flame");
				// Both the follow and ignore buttons carry a random consequence with amount 0, so
				// in this case's data the two choices differ only in label. Case 101, whose text
				// describes being drawn toward the lights anyway, has a single Continue button
				// with the same random entry.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2("Ignore the flame");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.random, 0);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_wisp_birchswamp_01");
				return builder.build();
			case 101:
				//Wisp
				//Continue
				builder.setTitle("Will of the wisp");
				builder.setFlavourText("You have more important matters than chasing the beautiful, charming lights. Although the frolic of swirling lights is certainly captivating… Surely there’s no harm in walking just a little closer.");
				builder.setBtn1(" Continue ");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_wisp_birchswamp_03");
				return builder.build();
			// Ids 110, 111 and 112 form a short chain by their text. The first two steps each have
			// one button and no consequences. The third uses the standard fight menu against
			// getHiisiBoss, with each step showing its own image.
			case 110:
				//Hiisi den
				//Approach the hiisi den
				builder.setTitle("Den of Hiisi");
				builder.setFlavourText("“There it is, the horrible hiisi! Have no fear, I'll watch your back”, the trembling tonttu whispers and hides behind a rock.");
				builder.setBtn1("Approach the den of Hiisi");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_rock_amulet_01");
				return builder.build();
			case 111:
				//Hiisi den
				//Continue
				builder.setTitle("Den of Hiisi");
				builder.setFlavourText("A filthy hiisi is feasting on a reindeer carcass.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisi_rocks_01");
				return builder.build();
			case 112:
				//Hiisi den
				//Fight the hiisi
				builder.setTitle("Den of Hiisi");
				builder.setFlavourText("It shouts “Human meat, my favorite!” and charges at you!");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisi_rocks_02");
				builder.setEnemy(EnemyLibrary.Instance.getHiisiBoss());
				return builder.build();
			// Ids 120 to 123 are four dialogue steps, each with one button and no consequences.
			// Only the flavour text, the label and the image change between them, and 122 is the
			// one that uses the second amulet image.
			case 120:
				//Amulettileikki
				builder.setTitle("The amulet thief");
				builder.setFlavourText("A tiny <b>tonttu</b> holding an amber amulet looks at you defiantly.");
				builder.setBtn1("Tell him to hand over the amulet");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_birchforest_amulet_01");
				return builder.build();
			case 121:
				//Amulettileikki
				builder.setTitle("The amulet thief");
				builder.setFlavourText("“You don’t understand. I must give this amulet to <b>Lumi</b>, otherwise she will never even notice me.”");
				builder.setBtn1("Who is Lumi?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_birchforest_amulet_01");
				return builder.build();
			case 122:
				//Amulettileikki
				builder.setTitle("The amulet thief");
				builder.setFlavourText("“Lumi is… she’s a like ray of sunshine in the darkness. Her hair is like pure gold, her eyes are as bright as stars on midwinter morning, she’s…”");
				builder.setBtn1("“You can't just steal from the Gods”");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_birchforest_amulet_02");
				return builder.build();
			case 123:
				//Amulettileikki
				builder.setTitle("The amulet thief");
				builder.setFlavourText("“I guess you are right. Hey, you seem like quite the fighter. If we vanquish the monster near Lumi’s home, that will be enough to prove my ... I mean our worth and the amulet is yours.”");
				builder.setBtn1("Agree");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_birchforest_amulet_01");
				return builder.build();
			case 130:
				//Receive Amulet
				builder.setTitle("The amulet");
				builder.setFlavourText("“Magnificent! \nI can take care of telling the good news to Lumi. \nA smile will adorn her charming face, \nher golden hair flowing as I’ll hold her in embrace…”");
				builder.setBtn1("Take the amulet and leave");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_rock_amulet_02");
				return builder.build();
			case 140:
				//Fishing
				builder.setTitle("Fishing");
				builder.setFlavourText("You reach the shore of a lake.");
				builder.setBtn1("Fish");
				// Unlike cases 40 and 660, this fishing spot gives a fixed food +4 on its only
				// button rather than a random outcome. It is the largest single food gain among
				// the cases shown.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 4);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_fishing_01");
				return builder.build();
			case 150:
				//Vellamo quest start
				builder.setTitle("Grieving Vellamo");
				builder.setFlavourText("<b>Vellamo, the Goddess of Waters</b> appears with sorrow in her voice. “I weep for my daughters, forever lost to the maws of Näkki.”");
				// Two replies are offered and neither carries a consequence here. The flavour text
				// of 151 announces +1 attack and +1 defence, while that of 152 announces +2 attack
				// and +1 defence. Those numbers exist only as text in these cases.
				builder.setBtn1("“I need your help to kill Iku-Turso.”");
				builder.setBtn2("“I am sorry for your loss.”");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_vellamo_01");
				return builder.build();
			case 151:
				//Vellamo quest start
				builder.setTitle("Grieving Vellamo");
				builder.setFlavourText("“You surface-dwellers are so hasty. However, slaying the terror of the depths is a noble goal so I shall aid you.”\n (+1 attack, +1 defence for this quest)");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_vellamo_01");
				return builder.build();
			case 152:
				//Vellamo quest start
				builder.setTitle("Grieving Vellamo");
				builder.setFlavourText("“Your kindness will not be forgotten, ground dweller. I shall aid you to vanquish the terror of the depths.”\n (+2 attack, +1 defence for this quest)");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_vellamo_02");
				return builder.build();
			case 153:
				//Vellamo quest start
				builder.setTitle("Grieving Vellamo");
				builder.setFlavourText("“May the waves favor you,\n may the breeze quicken you. \n Your spear shall strike true,\n your weapon shall impale your foes.”");
				builder.setBtn1("Continue");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_vellamo_02");
				return builder.build();
			case 160:
				builder.setTitle("Cloudberries");
				builder.setFlavourText("You walk to a swamp. The quagmires seem hazardous, but cloudberries sometimes grow on areas like these.");
				builder.setBtn1("Search for cloudberries");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				// The second button continues without any consequence, so skipping the search
				// leaves food and health unchanged in this case's data. Case 230 pairs a random
				// gathering button with a plain Continue in the same way.
				builder.setBtn2(" Continue ");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_cloudberries_01");
				return builder.build();
			case 170:
				builder.setTitle("Hiisi");
				builder.setFlavourText("A furious Hiisi charges at you.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisi_swamp_03");
				builder.setEnemy(EnemyLibrary.Instance.getHiisiEnemy());
				return builder.build();
			case 180:
				//Deer
				//Follow the tracks further
				builder.setTitle("Deer hunt");
				builder.setFlavourText("You notice fresh tracks in the grass. There's a deer nearby.");
				builder.setBtn1("Follow the tracks");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_forest_01");
				return builder.build();
			case 181:
				//hunt1
				builder.setTitle("Deer hunt");
				builder.setFlavourText("You carefully sneak up on the young deer.");
				builder.setBtn1("Shoot the deer with a bow ");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deer_hunt_01");
				return builder.build();
			case 182:
				//hunt2
				//Shoot an adult deer with bow
				builder.setTitle("Deer hunt");
				builder.setFlavourText("You carefully sneak up on the adult deer.");
				builder.setBtn1("Shoot the deer with a bow ");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deer_hunt_01");
				return builder.build();
			case 190:
				//Wolf
				builder.setTitle("Dark wolf");
				builder.setFlavourText("A rugged, dark wolf sneaks up on you. It starts growling and prepares to lunge at you.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_darkwolf_01");
				builder.setEnemy(EnemyLibrary.Instance.getDarkWolfEnemy());
				return builder.build();
			case 200:
				//Vellamo quest boss start
				builder.setTitle("Iku-Turso");
				builder.setFlavourText("Dark clouds gather and the water surges, \n as if the sea was alive. ");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_ikuturso_01");
				return builder.build();
			case 201:
				//Vellamo quest boss fight
				builder.setTitle("Iku-Turso");
				builder.setFlavourText("Suddenly <b>Iku-Turso</b>, the Terror of the Sea emerges from the depths! ");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_ikuturso_02");
				builder.setEnemy(EnemyLibrary.Instance.getIkuTursoEnemy());
				return builder.build();
			case 210:
				//Ask Tonttu for food
				//Ask the tonttu for healing
				builder.setTitle("Helpful tonttu");
				builder.setFlavourText("A tonttu approaches you with a warm smile. “You helped my brother, and our family always repays kindness! How may I help you?”");
				builder.setBtn1("Ask for food");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 3);
				builder.setBtn2("Ask for healing");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 2);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_meadow_01");
				return builder.build();
			case 220:
				//Buff1
				builder.setTitle("Shaman");
				builder.setFlavourText("You meet the elusive Shaman once again.\n “So you're one step closer to your family's salvation, quite impressive.\n What brings you here?”");
				builder.setBtn1("“Can you teach me the ritual of bear hunt?”");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 221:
				//Buff2
				builder.setTitle("Shaman");
				builder.setFlavourText("“Brute force isn't usually my approach, but the elder hunters have taught me something on along the years. \n Listen closely and recite these words to stand a chance against the Lord of the Forest:”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 222:
				//Buff3
				builder.setTitle("Shaman");
				builder.setFlavourText("“I call upon you Nyyrikki, Goddess of the Hunt, Queen of the Wild , \n to give me courage against the King of Beasts,\n to grant me the valor to vanquish the Lord of the Forest.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_02");
				builder.isCombat(false);
				return builder.build();
			case 230:
				//Mushrooms
				builder.setTitle("Mushrooms");
				builder.setFlavourText("Various mushrooms grow under the pines. \n You try to recall your father's advice of harmless and poisonous mushrooms.");
				builder.setBtn1("Gather mushrooms");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(" Continue ");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_mushrooms_01");
				builder.isCombat(false);
				return builder.build();
			case 240:
				//Hiisi
				builder.setTitle("Injured Hiisi");
				builder.setFlavourText("An injured Hiisi with fresh wounds staggers towards you. Frenzied by pain, it rushes at you.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisi_forest_01");
				builder.isCombat(true);
				builder.setEnemy(EnemyLibrary.Instance.getInjuredHiisiEnemy());
				return builder.build();
			case 250:
				//Earthfolk
				builder.setTitle("Earthfolk stonefist");
				builder.setFlavourText("A furious Earthfolk with petrified skin halts your passage. It raises a stony fist and shouts “My land! Out!” before rushing to attack.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_earthfolkwarrior_forest_01");
				builder.isCombat(true);
				builder.setEnemy(EnemyLibrary.Instance.getEarthFolkWarrior());
				return builder.build();
			// Cases 260 and 270 are identical apart from the id. Each is one Continue step with
			// isCombat(false) and the first bear image, followed in the id sequence by 261 and 271
			// respectively.
			case 260:
				builder.setTitle("Lord of the forest");
				builder.setFlavourText("You hear a deep growl nearby. \n Something massive is approaching.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_bearboss_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 261:
				builder.setTitle("Lord of the forest");
				builder.setFlavourText("The massive beast does not allow anything to trespass its territory. It looks you straight in the eye and lets loose a terrifying roar.");
				builder.setBtn1("Cast the Ritual of hunt");
				// Unlike its twin case 271, this version replaces the standard menu with one
				// ritual button. That button adds defenseMod +1 and attackMod +2 before combat, a
				// net +3 across the two modifiers, compared with a net 0 for any option of the
				// standard menu. Both cases set isCombat(true), the second bear image and
				// getBossBearEnemy.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.defenseMod, 1);
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.attackMod, 2);
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_bearboss_forest_02");
				builder.isCombat(true);
				builder.setEnemy(EnemyLibrary.Instance.getBossBearEnemy());
				return builder.build();
			case 270:
				builder.setTitle("Lord of the forest");
				builder.setFlavourText("You hear a deep growl nearby. \n Something massive is approaching.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_bearboss_forest_01");
				builder.isCombat(false);
				return builder.build();
			case 271:
				builder.setTitle("Lord of the forest");
				builder.setFlavourText("The massive beast does not allow anything to trespass its territory. It looks you straight in the eye and lets loose a terrifying roar.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_bearboss_forest_02");
				builder.isCombat(true);
				builder.setEnemy(EnemyLibrary.Instance.getBossBearEnemy());
				return builder.build();
			case 280:
				builder.setTitle("Bear");
				builder.setFlavourText("You cross paths with a menacing brown bear. \n It lets loose a furious roar and charges at you.");
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_bear_forest_01");
				builder.setEnemy(EnemyLibrary.Instance.getBearEnemy());
				return builder.build();
			case 290:
				//Elk of hiisi
				builder.setTitle("The monstrous elk");
				builder.setFlavourText("You see a strange creature of trees and rock resting in the distance. This must be the constructed elk of Hiisi.");
				// In 290 and 300 the three approach choices carry no consequences or combat flags.
				// Only 310 attaches addLeadsToCombat(n, false) to all three buttons and sets
				// getBossElkOfTheHiisi, so in that case every choice is flagged the same way and
				// the labels alone differ.
				builder.setBtn1("Sneak closer");
				builder.setBtn2("Shoot an arrow quickly");
				builder.setBtn3("Charge to close combat");
				builder.setBtn4(string.Empty);
				builder.setImage("en_elkofhiisi_birchswamp_01");
				return builder.build();
			case 291:
				//Elk of hiisi
				builder.setTitle("The monstrous elk");
				builder.setFlavourText("You carefully approach the elk and find a favourable place to shoot the prey.");
				builder.setBtn1("Shoot an arrow");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elkofhiisi_birchswamp_02");
				return builder.build();
			case 300:
				//Elk of hiisi 2
				builder.setTitle("The monstrous elk");
				builder.setFlavourText("You catch up on the elk that is sunk into the perilous swamp. It is thrashing wildly and will soon reach solid ground.");
				builder.setBtn1("Sneak closer");
				builder.setBtn2("Shoot an arrow quickly");
				builder.setBtn3("Charge to close combat");
				builder.setBtn4(string.Empty);
				builder.setImage("en_elkofhiisi_swamp_01");
				return builder.build();
			case 310:
				//Elk of hiisi 3
				builder.setTitle("The monstrous elk");
				builder.setFlavourText("The elk suddenly halts in front of impassable waters. With no place to run, it quickly turns towards with a dead stare and threatening horns pointed at you. ");
				builder.setBtn1("Sneak closer");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Shoot an arrow quickly");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Charge to close combat");
				builder.addLeadsToCombat(3, false);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elkofhiisi_swamp_angry_01");
				builder.setEnemy(EnemyLibrary.Instance.getBossElkOfTheHiisi());
				return builder.build();
			case 320:
				builder.setTitle("Cornered youngling");
				builder.setFlavourText("You see bear circling around a cave. There are strange, distressed cries coming from the cave. There's a helpless young Hiisi hiding from the beast. Will you help the pitiful creature or let nature take its course?");
				builder.setBtn1("Attack the bear");
				// Only button 1 is flagged for combat, against the getCirclingBear enemy. Button
				// 2, which keeps travelling, carries nothing. Case 330's text describes the hiisi
				// child after the fight.
				builder.addLeadsToCombat(1, true);
				builder.setBtn2("Continue traveling");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisichild_01");
				builder.setEnemy(EnemyLibrary.Instance.getCirclingBear());
				return builder.build();
			case 330:
				builder.setTitle("Cornered youngling");
				builder.setFlavourText("The hiisi child rises from the cave cautiously, intimidated by the bloody aftermath.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisichild_02");
				return builder.build();
			case 340:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("You reach the stony throne of the Crowned Tyrant. He is not pleased to meet you.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				// The Hiisi king enemy is set here on a single Continue button without a combat
				// flag. Cases 3411, 342 and 361 fetch the same getHiisiKing enemy and pair it with
				// their flagged buttons.
				builder.setEnemy(EnemyLibrary.Instance.getHiisiKing());
				return builder.build();
			// Three replies get three different setups. Attacking adds attackMod +1 and flags
			// combat with true, commanding flags combat with false, and begging has neither. The
			// case label 3411 is its own id and is not tied to 341 by anything in this method.
			case 3411:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("“Human smashes the Tyrant's elk. Was not easy to bring rocks and trees to life. Human not smart coming here.”");
				builder.setBtn1("Attack the Crowned Tyrant");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.attackMod, 1);
				builder.addLeadsToCombat(1, true);
				builder.setBtn2("Command him to spare Nyyrikki's shrine");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Beg him to spare Nyyrikki's shrine");
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				builder.setEnemy(EnemyLibrary.Instance.getHiisiKing());
				return builder.build();
			// Id 343 appears before 341 and 342 in the switch. Its text refers to saving the
			// Tyrant's son, matching the rescue described in 320 and 330, and its single Continue
			// button carries no consequence.
			case 343:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("“Human did save Tyrant's son. Hmm. Heart of Gold, a big shiny rock was lost in lake. The Tyrant can make even bigger beast with it. Human goes to lake, finds Heart of Gold, bear of stone is made and no more need to smash puny hunting rock.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				return builder.build();
			case 341:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("“Human goes to lake, finds Heart of Gold, king makes bear of stone and no more need to smash puny hunting rocks.”");
				builder.setBtn1("Travel to the lake");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				return builder.build();
			case 342:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("“Why should the Tyrant care? Time of talk is over, time to eat!” The Crowned Tyrant rises from its throne and attacks you. ");
				builder.setBtn1("Attack the Crowned Tyrant");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_02");
				builder.setEnemy(EnemyLibrary.Instance.getHiisiKing());
				return builder.build();
			case 350:
				builder.setTitle("Water maiden");
				builder.setFlavourText("You come across a deep lake. Fortunately a kind-looking water maiden rises above the waves and greets you. “Hello, hero of the surface! My sisters told rumors of your deeds vanquishing Näkki, the shapeshifter.”");
				builder.setBtn1("Ask her about the Heart of Gold");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_watermaiden_01");
				return builder.build();
			case 351:
				builder.setTitle("Water maiden");
				builder.setFlavourText("“Oh, I’ve swam past the shiny rock many times. If it brings peace among surface races, I will gladly dive it for you.” The water maiden submerges below the waves with a splash.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_watermaiden_02");
				return builder.build();
			case 352:
				builder.setTitle("Water maiden");
				builder.setFlavourText("She rises back to the shores, holding a huge glimmering formation of gold. “Maybe this will stop the Crowned Tyrant bothering our home” the water maiden says and gives you the Heart of Gold. A surge of might courses in your veins as you hold the treasure. ");
				builder.setBtn1("Thank the watermaiden");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_watermaiden_03");
				return builder.build();
			case 360:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("The Tyrant glances the Heart of Gold greedily. “Human gives gold now, human won’t be stew. Smart for all!”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				return builder.build();
			case 361:
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("Handing over the treasure would bring peace to this land, and yet you’re hesitant to let go of this empowering treasure.");
				builder.setBtn1("Give him the Heart of Gold");
				builder.setBtn2("Keep the Heart of Gold");
				// Here the combat flag sits on button 2. Keeping the Heart of Gold leads to combat
				// with the Hiisi king, while giving it away carries no consequence in this case.
				builder.addLeadsToCombat(2, true);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hiisiking_01");
				builder.setEnemy(EnemyLibrary.Instance.getHiisiKing());
				return builder.build();
			case 370:
				//Earthfolk
				builder.setTitle("Earthfolk robber");
				builder.setFlavourText("A hostile earthfolk blocks your path. Determined to steal all your possessions, \n it won’t stop the onslaught until one of you perishes..");
				setBasicCombatOptions();
				// Same four-button setup as case 80, including food -2 on the hand-over option.
				// Only the image and a trailing period in the flavour text differ, and 371 mirrors
				// 81 with the birch swamp image.
				builder.setBtn4("Hand over some food");
				builder.addButtonConsequence(4, EncounterConsequenceIndicator.food, -2);
				builder.setImage("en_earthfolk_birchswamp_01");
				builder.setEnemy(EnemyLibrary.Instance.getEarthFolkRobber());
				return builder.build();
			case 371:
				//Earthfolk
				builder.setTitle("Earthfolk robber");
				builder.setFlavourText("You realize you don't have anything to share and you try to explain it. The robber has no patience and attacks you!");
				builder.setBtn1("Attack");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_earthfolk_birchswamp_01");
				return builder.build();
			// Cases 380 and 390 share title, text, button, combat flag and image. They differ only
			// in the enemy getter, getNetherfolkNormalEnemy versus getNetherfolkBossEnemy, so the
			// requested id alone decides which enemy the fight uses.
			case 380:
				//Netherfolk
				builder.setTitle("Netherfolk");
				builder.setFlavourText("Suddenly you feel a sinister presence. The earth trembles and you hear malevolent groans underneath the ground.");
				builder.setBtn1(" Continue ");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deadland_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkNormalEnemy());
				return builder.build();
			case 390:
				//Netherfolk
				builder.setTitle("Netherfolk");
				builder.setFlavourText("Suddenly you feel a sinister presence. The earth trembles and you hear malevolent groans underneath the ground.");
				builder.setBtn1(" Continue ");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deadland_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkBossEnemy());
				return builder.build();
			case 400:
				//Search for friend
				builder.setTitle("Worried Lumi");
				builder.setFlavourText("A worried Tonttu woman greets you. “You must the be human who helped my brave Onni to slay the hiisi. Could you possibly help him again?”");
				builder.setBtn1("Agree");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_forest_01");
				return builder.build();
			// Ids 400, 4011 and 401 are three consecutive dialogue steps by their text. 4011 is a
			// separate label placed between them, and no arithmetic on 401 produces it here.
			case 4011:
				//Search for friend
				builder.setTitle("Worried Lumi");
				builder.setFlavourText("“My love has been missing for days and I fear he's in grave danger. Would you kindly search for him in the eastern wasteland?”");
				builder.setBtn1("What kind of danger?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_forest_01");
				return builder.build();
			case 401:
				//Search for friend
				builder.setTitle("Worried Lumi");
				builder.setFlavourText("“Something is amiss in the barren wastelands nearby. I once heard eerie grumbling and groans underneath the earth. I've avoided that dreadful place ever since.”");
				builder.setBtn1("Agree to help");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_forest_01");
				return builder.build();
			case 410:
				//Meet friend
				builder.setTitle("Tonttu in distress");
				builder.setFlavourText("You find the shivering Tonttu hiding behind a fallen tree. “Oh goodness, finally a friendly face! It was a terrible mistake to come here. \n Could you help me out of this cursed land?”");
				// Case 410 offers two questions. 411 and 412 each answer one of them and offer the
				// other, while 413 and 414 repeat those answers with an Agree to help button
				// instead. Together the four cases cover asking the questions in either order, and
				// none has a consequence.
				builder.setBtn1("What are you doing here?");
				builder.setBtn2("What are these creatures?");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_01");
				return builder.build();
			case 411:
				//Meet friend
				builder.setTitle("Tonttu in distress");
				builder.setFlavourText("“I heard rumors that cutting a branch off The Great Tree would grant the powers of endless love from my precious Lumi.  But the Great Tree is under some terrible curse that corrupts the land and disturbs the dead.”");
				builder.setBtn1("What are these creatures?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_01");
				return builder.build();
			case 412:
				//Meet friend
				builder.setTitle("Tonttu in distress");
				builder.setFlavourText("“They're called the Netherfolk, the restless dead. They arise from Tuonela, the Land of the Dead!”");
				builder.setBtn1("What are you doing here?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_01");
				return builder.build();
			case 413:
				//Meet friend
				builder.setTitle("Tonttu in distress");
				builder.setFlavourText("“I heard rumors that cutting a branch off The Great Tree would grant the powers of endless love from my precious Lumi. But the Great Tree is under some terrible curse that corrupts the land and disturbs the dead.”");
				builder.setBtn1("Agree to help");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_01");
				return builder.build();
			case 414:
				//Meet friend
				builder.setTitle("Tonttu in distress");
				builder.setFlavourText("“They're called the Netherfolk, the restless dead. They arise from Tuonela, the Land of the Dead!”");
				builder.setBtn1("Agree to help");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_01");
				return builder.build();
			// 420 and 421 are two reunion steps with one Continue button each and the same image,
			// with no consequences or enemy.
			case 420:
				//Meet friend 2
				builder.setTitle("Blissful reunion");
				builder.setFlavourText("The faces of both tonttus light up as they meet again. “My love, I was on a fearless quest among the Netherfolk and...”, but Onni's boasting is cut short.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_forest_02");
				return builder.build();
			case 421:
				//Meet friend 3
				builder.setTitle("Blissful reunion");
				builder.setFlavourText("“For the time, I don't want you to risk your life just for glory! All I want is your safety.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_forest_02");
				return builder.build();
			case 430:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.setBtn2("Go straight ahead");
				// From 430 to 480, two of the three path buttons take addLeadsToCombat(n, false)
				// and one takes none: left in 430 and 460, straight ahead in 440 and 470, right in
				// 450 and 480. The first three use getNetherfolkTwoEnemy and the last three
				// getNetherfolkStackEnemy. For example, in 450 choosing Go right adds no flag
				// while Go left does.
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Go right");
				builder.addLeadsToCombat(3, false);
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkTwoEnemy());
				return builder.build();
			case 440:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Go straight ahead");
				builder.setBtn3("Go right");
				builder.addLeadsToCombat(3, false);
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_02");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkTwoEnemy());
				return builder.build();
			case 450:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Go straight ahead");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Go right");
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_03");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkTwoEnemy());
				return builder.build();
			case 460:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.setBtn2("Go straight ahead");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Go right");
				builder.addLeadsToCombat(3, false);
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkStackEnemy());
				return builder.build();
			case 470:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Go straight ahead");
				builder.setBtn3("Go right");
				builder.addLeadsToCombat(3, false);
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_02");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkStackEnemy());
				return builder.build();
			case 480:
				//Grave mounds
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Go straight ahead");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Go right");
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_03");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkStackEnemy());
				return builder.build();
			// 490 and 491 are aftermath steps with the same image, and the only difference in
			// their single buttons is the padded versus unpadded Continue label.
			case 490:
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("After the battle has subsided, your new friend eventually has the courage to step into the daylight.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_04");
				return builder.build();
			case 491:
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("“Are they dead, I mean truly dead this time? I appreciate your help, but could we choose a safer path next time? We can pay attention to the cracks in the ground.”");
				builder.setBtn1("Continue");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_elf_deadland_04");
				return builder.build();
			case 500:
				builder.setTitle("A brief respite");
				builder.setFlavourText("You find some safe ground to rest for a moment.");
				builder.setBtn1("Build a campfire");
				// The single campfire button adds health +1, the same amount as the campfire
				// option in case 10, and there are no other choices in this case.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 1);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_camp_deadland_01");
				return builder.build();
			case 510:
				//Deer
				//Follow the tracks further
				builder.setTitle("Deer hunt");
				builder.setFlavourText("You notice fresh tracks in the grass. \n There's a deer nearby.");
				builder.setBtn1("Follow the tracks");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_forest_01");
				return builder.build();
			case 511:
				//hunt1
				builder.setFlavourText("You carefully sneak up on the unaware deer.");
				builder.setBtn1("Shoot the deer with a bow ");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deer_hunt_01");
				return builder.build();
			case 520:
				//Brew
				builder.setTitle("The Shaman");
				builder.setFlavourText("You meet the Shaman once again. “You're finally here, as was foretold.”");
				// The shaman dialogue from 520 to 5282 is two branches that meet, judged by their
				// texts and labels. Asking about the cure runs 521, 525, 526, 5261 and 5262, then
				// asks about the curse. Asking about the curse runs 522 and 5221, then asks about
				// the cure. 523, 527, 528, 5281, 5282 and 524, 5241 repeat these texts and end on
				// Gather the elements.
				builder.setBtn1("How can we cure the Great Oak?");
				builder.setBtn2("Who is behind this curse?");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 521:
				//Brew
				builder.setTitle("The Shaman");
				builder.setFlavourText("“To begin the Ritual of Purification, we must gather the elements that hold the essence of life and death.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 525:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“To truly understand the disease plaguing the Oak, I will need a few strips of the <b>Great Oak's bark</b> to examine.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 526:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“The essence of Death lies within the <b>cursed soil</b> where the Netherfolk slumber.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5261:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Finally we need the spark of life to overwhelm the forces of Death. It is found in the smouldering <b>embers of Flameheart</b>, \n a burning monstrosity of fire and wrath dwelling in the mountains.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5262:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Once these elements are secured, I shall concoct the remedy and we can banish the curse.”");
				builder.setBtn1("Who is behind this curse?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 522:
				//Brew
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Louhi, the Daughter of Death, the Queen of Agony is the cause of this blight. She has cast a curse that siphons the life force of the Great Oak and grants her sinister powers.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5221:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Her vile witchraft raises the Netherfolk to serve as her warriors. Even the wild beasts are under her spells, dark whispers tainting their minds with primal rage and insanity.”");
				builder.setBtn1("How can we cure the Great Oak?");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 523:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“To begin the Ritual of Purification, we must gather the elements that hold the essence of life and death.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 527:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“To truly understand the disease plaguing the Oak, I will need a few strips of the <b> Great Oak's bark</b> to examine.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 528:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“The essence of Death lies within the <b>cursed soil</b> where the Netherfolk arise.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5281:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Finally we need the spark of life to overwhelm the forces of Death. It is found in the <b>smouldering embers of Flameheart</b>, a burning monstrosity of fire and wrath dwelling in the mountains.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5282:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Once these elements are secured, I shall concoct the remedy and we can banish the curse.”");
				builder.setBtn1("Gather the elements");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 524:
				//Brew
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Louhi, the Daughter of Death, the Queen of Agony is the cause of this blight. She has cast a curse that siphons the life force of the Great Oak and grants her sinister powers.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 5241:
				builder.setTitle("The Shaman");
				builder.setFlavourText("“Her vile witchraft raises the Netherfolk to serve as her warriors. Even the wild beasts are is under her spells, dark whispers tainting their minds with primal rage and insanity.”");
				builder.setBtn1("Gather the elements");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_forest_01");
				return builder.build();
			case 530:
				//Netherfolk
				builder.setTitle("Netherfolk");
				builder.setFlavourText("Suddenly you feel a sinister presence. The earth trembles and you hear malevolent groans underneath the ground.");
				builder.setBtn1(" Continue ");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deadland_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkStackEnemy());
				return builder.build();
			case 540:
				//Pinch of cursed soil
				builder.setTitle("Netherfolk");
				builder.setFlavourText("After the last netherfolk falls and crumbles, you collect a pinch of the foul soil that spawned these horrors.");
				builder.setBtn1("Continue");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_cursedsoil_01");
				return builder.build();
			case 550:
				//Mist nothing
				//Mist but monsters
				builder.setTitle("Malignant mist");
				builder.setFlavourText("A shroud of mist surrounds you. You can either advance blindly through the unseen, or wait in this damp and miserable wasteland for the mist to fade away.");
				builder.setBtn1("Travel through the mist");
				builder.setBtn2("Wait for the mist to disappear");
				// Waiting costs food -1, while travelling through has no consequence here. Cases
				// 551 and 552 hold the two outcomes described by their text, and only 551 is
				// flagged for combat, against getNetherfolkTwoEnemy.
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.food, -1);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_mist_01");
				return builder.build();
			case 551:
				builder.setTitle("Netherfolk");
				builder.setFlavourText("(Failure) You stumble blindly through the dense mist. Your companion starts growling to warn you about some unseen threat, but it is too late. Netherfolk emerge from beneath and grasp you!");
				builder.setBtn1("Continue");
				// The combat flag is passed true here, unlike the grave-mound paths that use false
				// with the same getNetherfolkTwoEnemy getter.
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_mist_04");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkTwoEnemy());
				return builder.build();
			case 552:
				//Mist nothing
				builder.setTitle("Malignant mist");
				builder.setFlavourText("You huddle close to your faithful companion and wait for the impenetrable fog to disperse. With no firewood nearby, you have no chance but to shiver in the cold together.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_mist_02");
				return builder.build();
			case 560:
				//Ash mushrooms
				//Keep on walking
				builder.setTitle("Tainted mushrooms");
				builder.setFlavourText("You find some peculiar looking mushrooms in this barren wasteland.");
				// Neither mushroom button carries a consequence in this case, unlike case 230,
				// where gathering uses the random indicator.
				builder.setBtn1("Pick mushrooms");
				builder.setBtn2("Continue traveling");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_ashmushrooms_01");
				return builder.build();
			case 570:
				//Cure the tree potion
				builder.setTitle("Great Oak");
				builder.setFlavourText("You approach the corrupted Great Oak. You feel suffering and darkness emanating from this withered tree.");
				// The bark collection step has one button and no consequence, so nothing in this
				// case changes food, health or modifiers.
				builder.setBtn1("Collect bark");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_treebark_01");
				return builder.build();
			case 580:
				//Flame EMBER
				builder.setTitle("Fiery Hiisi");
				builder.setFlavourText("You feel a wave of oppressing heat. Flameheart, an enormous monstrosity covered in flames roars “Burn!” and attacks you.");
				// Standard fight menu against getFieryHiisiEnemy. Case 590 follows by text as the
				// aftermath, with one Continue button and no enemy.
				setBasicCombatOptions();
				builder.setBtn4(string.Empty);
				builder.setImage("en_flameheart_deadland_01");
				builder.setEnemy(EnemyLibrary.Instance.getFieryHiisiEnemy());
				return builder.build();
			case 590:
				//Cure the tree potion
				builder.setTitle("Fiery Hiisi");
				builder.setFlavourText("Nothing but ashes and embers remain from the fallen monster. You gather some smouldering embers from the charred remains.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_flameheart_deadland_02");
				return builder.build();
			case 600:
				//CURE POTION
				builder.setTitle("Shaman");
				builder.setFlavourText("You come across the shaman, gathering herbs by the shore. “Quickly!”, she hurries you and accepts your ingredients in the flagon. “I'll just add a few healing herbs, mix them in pristine water, and the Elixir of Purification is complete.”");
				// 600 to 602 are three dialogue steps. 601 uses a different image from the other
				// two, and none of them carries a consequence.
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_lake_01");
				return builder.build();
			case 601:
				//CURE POTION
				builder.setTitle("Shaman");
				builder.setFlavourText("Suddenly a terrifying visage fills your mind. “The ritual has begun. You have no hope. The forest's lifeforce shall feed my army. So shall your flesh.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_sight_01");
				return builder.build();
			case 602:
				//CURE POTION
				builder.setTitle("Shaman");
				builder.setFlavourText("“We are late, peace is no longer an option. \n I'm too aged and frail for battle, but I can teach you my innermost secrets.”");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_shaman_lake_01");
				return builder.build();
			// Two of the four buttons carry consequences, and the texts of 611 and 612 quote those
			// same amounts, +1 health and -1 food with +3 health. Changing a value here therefore
			// means updating those strings and the matching ones in 617 and 618. Cases 616 and
			// 6111 configure the same pair of consequences.
			case 610:
				//Spot 1
				builder.setTitle("Sacred spring");
				builder.setFlavourText("A sacred spring of tempting, pure waters lies ahead. Rumors say that honoring the spring with a food sacrifice will cure one's wounds and ailments.");
				builder.setBtn1("Taste the water");
				//+1 HP
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 1);
				builder.setBtn2("Offer some food");
				//-1 food, +3 HP
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 3);
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.food, -1);
				builder.setBtn3("Look at your reflection");
				builder.setBtn4("Continue traveling");
				builder.setImage("en_spring_01");
				return builder.build();
			case 611:
				//Spot 1 post 1
				builder.setTitle("Sacred spring");
				builder.setFlavourText("The pristine water soothes your pain and revitalizes you. \n (+1 health)");
				// A follow-up step with no consequences. The +1 health shown in its text belongs
				// to the button of case 610, not to anything configured here.
				builder.setBtn1("Look at your reflection");
				//+ reflection event where your stats get reset in exchange
				builder.setBtn2("Continue traveling");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 612:
				//Spot 1 post 2
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You offer a morsel of meat into the depths of the spring. You feel a sudden, welcoming warmth surrounding you. You take a sip from the spring which greatly soothes your pain, revitalizing your body and soul. \n (-1 food, +3 health)");
				builder.setBtn1("Look at your reflection");
				//+ reflection event where your stats get reset in exchange
				builder.setBtn2("Continue traveling");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 6121:
				//Spot 1 post 2.5
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You realize you have nothing to offer. You take a sip from the spring instead and the pristine water revitalizes you. \n (+1 health)");
				builder.setBtn1("Look at your reflection");
				//+ reflection event where your stats get reset in exchange
				builder.setBtn2("Continue traveling");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 613:
				//Spot 2
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You gaze upon your reflection on the water surface. The image shimmers and shifts in a strange way. You feel an unknown presence entering your mind, as if the changes in the reflection will re-shape your memories. Will you turn away or see where this leads? \n (this will return all your skill points)");
				builder.setBtn1("Gaze deeper into reflection");
				//+ reflection event where your stats get reset in exchange
				builder.setBtn2("Turn away");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_03");
				return builder.build();
			// 613 and 614 differ only in one word of the flavour text. Both offer the same two
			// buttons with no consequences and use the third spring image.
			case 614:
				//Spot 2
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You gaze upon your reflection on the water surface. The image shimmers and shifts in a strange way. You feel an unknown presence entering your mind, as if the changes in the reflection will reshape your memories. Will you turn away or see where this leads? \n (this will return all your skill points)");
				builder.setBtn1("Gaze deeper into reflection");
				//+ reflection event where your stats get reset in exchange
				builder.setBtn2("Turn away");
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_03");
				return builder.build();
			case 615:
				//Spot 2 post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("Your reflection transforms back to usual and yet you feel like something has changed. Memories of all the words left unsaid, the deeds left undone fill your mind. A gentle breeze cracks the reflection and you continue onwards, your memories profoundly altered. (All skill points returned)");
				builder.setBtn1("Continue traveling");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_03");
				return builder.build();
			case 6112:
				//Spot 1 post 2
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You feel discomfortable looking at this twisting reflection and turn away.");
				builder.setBtn1("Continue traveling");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_01");
				return builder.build();
			// 616 repeats the consequences of 610's first two buttons, health +1, and health +3
			// with food -1, but labels button 1 Drink the rainwater and moves Continue traveling
			// to button 3.
			case 616:
				//Spot 2 post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("Your reflection transforms back to usual and yet you feel like something has changed. Memories of all the words left unsaid, the deeds left undone fill your mind. A gentle breeze cracks the reflection and you continue onwards, your memories profoundly altered. (All skill points returned)");
				builder.setBtn1("Drink the rainwater");
				//+1 HP
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 1);
				builder.setBtn2("Offer some food");
				//-1 food, +3 HP
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 3);
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.food, -1);
				builder.setBtn3("Continue traveling");
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_03");
				return builder.build();
			// 6111 uses the same buttons and consequences as 616, with 6112's turn-away text and
			// the first spring image instead of the third.
			case 6111:
				//Spot 2 post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You feel discomfortable looking at this twisting reflection and turn away.");
				builder.setBtn1("Drink the rainwater");
				//+1 HP
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 1);
				builder.setBtn2("Offer some food");
				//-1 food, +3 HP
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 3);
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.food, -1);
				builder.setBtn3("Continue traveling");
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_01");
				return builder.build();
			// 617, 618 and 6181 are closing steps with one Continue traveling button and no
			// consequences. They reuse the texts of 611, 612 and 6121, and the amounts shown in
			// those texts come from the buttons of 610 and the related cases.
			case 617:
				//Spot 1 post 1post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("The pristine water soothes your pain and revitalizes you. \n (+1 health)");
				builder.setBtn1("Continue traveling");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 618:
				//Spot 1 post2 post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You offer a morsel of meat into the depths of the spring. You feel a sudden, welcoming warmth surrounding you. You take a sip from the spring which greatly soothes your pain, revitalizing your body and soul. \n (-1 food, +3 health)");
				builder.setBtn1("Continue traveling");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 6181:
				//Spot 1 post2 post
				builder.setTitle("Sacred spring");
				builder.setFlavourText("You realize you have nothing to offer. You take a sip from the spring instead and the pristine water revitalizes you. \n (+1 health)");
				builder.setBtn1("Continue traveling");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_spring_02");
				return builder.build();
			case 620:
				//Final boss start
				builder.setTitle("The Daughter of Death");
				builder.setFlavourText("You see a shadowy figure casting a sinister ritual, siphoning the energy off the Great Oak. The hateful words of Louhi, the Queen of Agony appear inside your head “Finally we meet. Finally you meet your demise.”");
				builder.setBtn1("Fight");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_zombies_01");
				// The final fight opens against getNetherfolkStackEnemy with a combat-flagged
				// Fight button. Cases 630 and 631 then set getLouhiBoss.
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkStackEnemy());
				return builder.build();
			case 630:
				//Final boss start
				builder.setTitle("The Daughter of Death");
				builder.setFlavourText("Louhi's whispers turn to piercing screech of pure hatred. “Worthless! Worthless slaves!” Her cold, lifeless eyes pierce into your soul. “Your efforts are not in vain, mortal. You shall have a worthy death by my hand.”");
				builder.setBtn1(" Continue ");
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_transform_01");
				builder.setEnemy(EnemyLibrary.Instance.getLouhiBoss());
				return builder.build();
			case 631:
				//Final boss start
				builder.setTitle("The Daughter of Death");
				builder.setFlavourText("She chants a sinister spell, painfully shapeshifting into a deformed, hideous abomination.");
				// All three prayers add the same health +3 and flag combat with true, so in this
				// data they differ only in label.
				builder.setBtn1("Pray for Nyyrikki's Fury");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.health, 3);
				builder.addLeadsToCombat(1, true);
				builder.setBtn2("Pray for Ahti's Restoration");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.health, 3);
				builder.addLeadsToCombat(2, true);
				builder.setBtn3("Pray for Tapio's Protection");
				builder.addButtonConsequence(3, EncounterConsequenceIndicator.health, 3);
				builder.addLeadsToCombat(3, true);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_transform_01");
				builder.setEnemy(EnemyLibrary.Instance.getLouhiBoss());
				return builder.build();
			// 640, 6411, 641, 642 and 643 are closing steps with one Continue button each and no
			// consequences or enemy. Their images move from the death images to the healing oak
			// images.
			case 640:
				builder.setTitle("The Daughter of Death");
				builder.setFlavourText("Louhi’s form shakes and grumbles.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_death_01");
				return builder.build();
			case 6411:
				//Final boss DONE
				builder.setTitle("The Daughter of Death");
				builder.setFlavourText("Her deforming corpse is grabbed and pulled to Netherworld by the cold grip of countless spiteful dead.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_louhi_death_02");
				return builder.build();
			case 641:
				//Final boss DONE
				builder.setTitle("Cleansing the Tree");
				builder.setFlavourText("Louhi is defeated! Wounded and exhausted, you pour the Elixir of Cleansing on the trunk of the Great Oak.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_healing_oak_01");
				return builder.build();
			case 642:
				//Final boss DONE2
				builder.setTitle("Cleansing the Tree");
				builder.setFlavourText("The essence of life revives the Great Oak and purifies the curse. Leaves fill the branches and lush grass begins sprouting underneath the sickly grey ash.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_healing_oak_02");
				return builder.build();
			case 643:
				//Final boss DONE3
				builder.setTitle("Cleansing the Tree");
				builder.setFlavourText("You hear the booming voice of Tapio, the God of Forest within your mind.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_healing_oak_02");
				return builder.build();
			case 660:
				//Fishing
				builder.setTitle("Fishing");
				builder.setFlavourText("This looks like a promising area to catch some fish.");
				builder.setBtn1("Fish");
				// Same configuration as case 40, with the random indicator and amount 0 on its
				// single Fish button.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_fishing_01");
				return builder.build();
			case 670:
				//Rabbit hunt
				builder.setTitle("Rabbit hunt");
				builder.setFlavourText("You notice fresh tracks in the grass. \n There are rabbits nearby.");
				builder.setBtn1("Follow the tracks");
				// Starts a rabbit hunt with a food consequence of 0, as in case 90. Case 671
				// follows with the random shooting step.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_forest_01");
				return builder.build();
			case 671:
				//Rabbit hunt
				builder.setTitle("Rabbit hunt");
				builder.setFlavourText("You carefully sneak up on the unaware rabbits.");
				builder.setBtn1("Shoot a rabbit with a bow");
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.random, 0);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_hunt_rabbit_forest_01");
				return builder.build();
			case 680:
				//Crowned tyrant
				builder.setTitle("The Crowned Tyrant");
				builder.setFlavourText("The lifeless corpse of the former royalty lies at your feet and the shrine of Nyyrikki should be safe now.");
				builder.setBtn1(" Continue ");
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				// This step uses the image key en_hiisiking_death, which has no numeric suffix,
				// unlike the other image keys in these cases.
				builder.setImage("en_hiisiking_death");
				return builder.build();
			// Same button layout as case 450: left and straight ahead flagged with false, right
			// without a flag. It uses getNetherfolkTwoEnemy and the third grave-mound image.
			case 690:
				builder.setTitle("Hazardous grounds");
				builder.setFlavourText("An unnerving stench fills the air. You are filled with an eerie sense of dread. Which path do you choose?");
				builder.setBtn1("Go left");
				builder.addLeadsToCombat(1, false);
				builder.setBtn2("Go straight ahead");
				builder.addLeadsToCombat(2, false);
				builder.setBtn3("Go right");
				builder.setBtn4(string.Empty);
				builder.setImage("en_gravemounds_03");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkTwoEnemy());
				return builder.build();
			case 700:
				//Netherfolk sorcerers boss
				builder.setTitle("Netherfolk");
				builder.setFlavourText("You feel a surge of dark energy flowing underneath.");
				builder.setBtn1(" Continue ");
				// A single combat-flagged Continue button against getNetherfolkSorcerers, with the
				// same image as 380, 390 and 530.
				builder.addLeadsToCombat(1, true);
				builder.setBtn2(string.Empty);
				builder.setBtn3(string.Empty);
				builder.setBtn4(string.Empty);
				builder.setImage("en_deadland_01");
				builder.setEnemy(EnemyLibrary.Instance.getNetherfolkSorcerers());
				return builder.build();

			// Any id without a label lands here. A line is written to the Unity console through
			// Debug.Log, and a placeholder encounter is still built and returned, so callers
			// receive whatever build produces instead of an exception.
			default:
				//Defaults
				Debug.Log("EncounterLibrary: Defaulted switch case, return default.");
				// The placeholder is configured like a normal case, with title, text, three
				// labelled buttons, an image and an enemy. An unknown id therefore yields a
				// complete encounter rather than a half-built one.
				builder.setTitle("Defaulted Encounter");
				builder.setFlavourText("“My land! Out!” A defaulted old man oof encounter approaches you and asks for something to encounter.");
				builder.setBtn1("Give him lots of oof encounters");
				// Button 1 first gets food +3 and later, after button 3 is configured, a second
				// entry of attackMod +2. It ends with two consequences, because the first argument
				// of addButtonConsequence names the button regardless of which setBtn call came
				// last.
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.food, 3);
				builder.setBtn2("Give him some oof encounters");
				builder.addButtonConsequence(2, EncounterConsequenceIndicator.random, 0);
				builder.setBtn3("Tell him to oof default away");
				// Only button 3 is flagged for combat, with true. Button 2 carries a random
				// consequence with amount 0.
				builder.addLeadsToCombat(3, true);
				builder.addButtonConsequence(1, EncounterConsequenceIndicator.attackMod, 2);
			    builder.setBtn4(string.Empty);
				builder.setImage("en_sisu_01");
            
                // numberOne is called on EnemyLibrary.Instance like the other enemy getters, so
                // the placeholder also carries an enemy for its combat-flagged third button.
                builder.setEnemy(EnemyLibrary.Instance.numberOne());
                return builder.build();
		}
	}
}
