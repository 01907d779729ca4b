using System.Collections.Generic;
using UnityEngine;
using IOUtils;
public class HumanController : Controller
{
    public delegate void DOnSkillChanged(SkillSetter oldSkill,SkillSetter newSkill);
    public event DOnSkillChanged EOnSkillChanged;
    void Awake()
    {
        base.Awake();
    }
    public override void OnCollectedPiece(Piece piece)
    {
        base.OnCollectedPiece(piece);
    }
    /// <summary>
    /// Every skill tied to the element is swapped for its nextEvolution. Listeners hear about it
    /// once the setter holds the new skill.
    /// </summary>
    public override void OnElementLevelUp(StringVariable elementType)
    {
        List<SkillSetter> elementRelatedSkills=FindSettersForElement(elementType);
        for(int i=0;i<elementRelatedSkills.Count;i++)
        {
            elementRelatedSkills[i].RemoveOldSkillProperties();
            elementRelatedSkills[i].SetSkill(elementRelatedSkills[i].skill.nextEvolution,player);
            // The same setter holds the evolved skill, so it is both the old and the new one.
            EOnSkillChanged(elementRelatedSkills[i],elementRelatedSkills[i]);
        }
    }
}
