/*
 * Plays the ghost skill's sound, then half a second later shows the skill object and tells the
 * samurai the ghost skill has started.
 */
using UnityEngine;

public class GhostSkill : Skill {
    public Samurai samurai;

    protected override void startSkill() {
        SoundManager.instance.playEffect(sound);
        Invoke("ghost", 0.5f);
    }

    void ghost() {
        skill.SetActive(true);
        samurai.onGhostSkillStart();
    }
}
