/*
 * Base component that holds a public array of GameObjects for its subclasses.
 */
using UnityEngine;

public class GameObjParent : MyMonoBehaviour
{
    public GameObject[] objArr;
}
