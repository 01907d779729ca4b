/*
 * Sets up the player prefab's level-up rewards and the Slash's evolved form. Each level-up and
 * element level-up gets a permanent base-stat asset from Stat. The evolved Slash copies slash and
 * its prefab, hands the copy new damage, and is added to the first weapon along with an animator
 * state copied from the Slash's.
 */
using UnityEngine;

/// <summary>
/// In-match levels: the stats a level-up and an element level-up give, and the Slash's evolution.
/// </summary>
public partial class GameScene
{
    public Skill slashEvolved;

    private void BuildLevels()
    {
        Content c = content;
        LevelUpStatSetter levelUp = playerPrefab.GetComponent<LevelUpStatSetter>();
        // Each level-up adds 10 base health and 2 base attack.
        levelUp.levelUpEffect = Stat("LevelUpStats", s => { s.baseHealth = 10f; s.baseAttack = 2f; });
        ElementLevelUpStatSetter elementLevelUp = playerPrefab.GetComponent<ElementLevelUpStatSetter>();
        elementLevelUp.earthEffect = Stat("EarthLevelUp", s => s.baseDefense = 2f);
        elementLevelUp.fireEffect = Stat("FireLevelUp", s => s.baseAttack = 2f);
        elementLevelUp.waterEffect = Stat("WaterLevelUp", s => s.baseHealth = 10f);
        elementLevelUp.windEffect = Stat("WindLevelUp", s => s.baseSpeed = 0.5f);

        // The Slash evolves once with a fire level-up: the same strike, harder.
        slashEvolved = Object.Instantiate(slash);
        slashEvolved.name = "SlashII";
        slashEvolved.skillName = Content.Text("SlashII");
        slashEvolved.skillButtonSprite = new Sprite { name = "SlashII" };
        slashEvolved.baseSkill = slash;
        // The prefab is copied so that replacing its collision effects below leaves the base
        // Slash's prefab as it was.
        slashEvolved.skillPrefab = Object.Instantiate(slash.skillPrefab);
        Engine.KeepOutsideScene(slashEvolved.skillPrefab);
        Damager damage = Content.Asset<Damager>("SlashIIDamage");
        damage.damage = 2f;
        damage.instantEffect = true;
        // Replaces the copied damage pack, so the evolved strike deals this 2-point hit.
        slashEvolved.skillPrefab.GetComponent<OnCollideEffector>().data = Pack(damage);
        slash.nextEvolution = slashEvolved;
        // Its own logic: the strike's logic names the skill it uses.
        slashEvolved.skillLogics.Add(StrikeLogic(slashEvolved));
        WeaponData staff = game.weaponAttacher.weapons[0];
        staff.skills.Add(slashEvolved);
        AnimatorState slashing = staff.animator.Find(slash.skillName.value);
        // The new state is found by the evolved skill's name and copies the Slash state's length,
        // next state and events, so it times and chains like the Slash.
        AnimatorState evolved = new AnimatorState { name = slashEvolved.skillName.value, length = slashing.length, next = slashing.next };
        evolved.events.AddRange(slashing.events);
        staff.animator.states.Add(evolved);
    }

    /// <summary>A permanent base-stat gain.</summary>
    private static BaseStat Stat(string name, System.Action<BaseStat> set)
    {
        BaseStat stat = Content.Asset<BaseStat>(name);
        stat.permanent = true;
        set(stat);
        return stat;
    }
}
