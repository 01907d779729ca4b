/*
 * Adds nothing to AILogic_DataProducer; every call uses the inherited members.
 */
using UnityEngine;

public class AILogic_PlayerHealthSorter : AILogic_DataProducer
{
    
}
