/*
 * Holds a string-to-GameObject dictionary, made editable in the Inspector through a concrete
 * serializable subclass.
 */
using RotaryHeart.Lib.SerializableDictionary;
using UnityEngine;
public class TmpNoteDictForSceneObjs : MyMonoBehaviour
{
    [System.Serializable]
    public class TmpDictClass : SerializableDictionaryBase<string, GameObject> { }
    public TmpDictClass tmpDict;
}
