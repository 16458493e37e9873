/*
 * Reuses a fixed set of bombs in turn. Each UseBomb activates the next bomb at the given position
 * and goes back to index 0 after the last one.
 */
using UnityEngine;

public class BombPool : MonoBehaviour
{

    public GameObject[] Bombs;
    private int Count = 0;

    public void InitializeBombs()
    {
        for (int i = 0; i < Bombs.Length; i++)
        {
            Bombs[i].SetActive(false);
        }
    }

    public void UseBomb(Vector3 pos)
    {
        Bombs[Count].SetActive(true);
        Bombs[Count].transform.position = pos;
        Count++;
        if (Count >= Bombs.Length)
        {
            Count = 0;
        }
    }
}
