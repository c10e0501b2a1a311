/*
 * Holds a reference to a Mine; Start and Update do nothing.
 */
using UnityEngine;

public class MineSub : MonoBehaviour
{
    public Mine mine;

    private void Start()
    {
        

    }

    void Update()
    {

    }
}
