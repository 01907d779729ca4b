using System.Collections.Generic;
using UnityEngine;
using IOUtils;
public class HumanController : Controller
{
    public delegate void DOnSkillChanged(Skill oldSkill,Skill newSkill);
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
    /// before the old properties are removed.
    /// </summary>
    public override void OnElementLevelUp(StringVariable elementType)
    {
        List<SkillSetter> elementRelatedSkills=FindSettersForElement(elementType);
        for(int i=0;i<elementRelatedSkills.Count;i++)
        {
            // Listeners, if any, hear of each evolution before the setter moves on.
            EOnSkillChanged?.Invoke(elementRelatedSkills[i].skill,elementRelatedSkills[i].skill.nextEvolution);
            elementRelatedSkills[i].RemoveOldSkillProperties();
            elementRelatedSkills[i].SetSkill(elementRelatedSkills[i].skill.nextEvolution,player);
        }
    }
}
