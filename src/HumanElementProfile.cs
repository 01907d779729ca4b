/*
 * Stores the selected element and swaps in the active skill pack that the configured list pairs
 * with it.
 */
using System.Collections.Generic;
using UnityEngine;
public class HumanElementProfile : MonoBehaviour
{
    public StringVariable selectedElement;
    public List<ElementSkillNames> elementSkillNames;
    public ActiveSkillsPack activeSkills;
    public void OnSelectedElementChanged(StringVariable selectedElement)
    {
        this.selectedElement=selectedElement;
        for(int i=0;i<elementSkillNames.Count;i++)
        {
            // The first match wins. If nothing matches, the element is still stored but
            // activeSkills keeps its previous pack.
            if(selectedElement==elementSkillNames[i].elementName)
            {
                activeSkills=elementSkillNames[i].skills;
                break;
            }
        }
    }
}
[System.Serializable]
public class ElementSkillNames
{
    public StringVariable elementName;
    public ActiveSkillsPack skills;
}
