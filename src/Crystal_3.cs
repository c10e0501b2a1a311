/*
 * Declares a building with no overrides of its own. Crystal_4 looks for it as one member of the
 * crystal set.
 */
using UnityEngine;

public class Crystal_3 : Building
{
    
}
