/*
 * Adds nothing to Building; MercenaryCamp looks for this component to choose its squad.
 */
using UnityEngine;

public class Workshop : Building
{
    
}
