/*
 * Keeps the most recently awakened instance in a static field for getInstance, which returns null
 * before any Awake.
 */
using UnityEngine;

public class Gacha_Index : MonoBehaviour
{
    static Gacha_Index instance;

    void Awake()
    {
        instance = this;
    }

    public static Gacha_Index getInstance()
    {
        return instance;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
