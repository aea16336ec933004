/*
 * Builds a random ordering of 0..n-1 with a Fisher–Yates shuffle driven by UnityEngine.Random, so
 * Random.InitState makes it repeatable. GetRandom5 gives exactly what GetRandom gives.
 */
using UnityEngine;

public class IndexRandomNum
{
    //0到n-1的n个不重复下标，随机排序
    public static int[] GetRandom(int n)
    {
        int[] indexes = new int[n];
        for (int i = 0; i < n; i++)
        {
            indexes[i] = i;
        }
        for (int i = n - 1; i > 0; i--)
        {
            // With int arguments the upper bound is excluded, so j falls in 0..i and an element
            // can stay in place.
            int j = Random.Range(0, i + 1);
            int temp = indexes[i];
            indexes[i] = indexes[j];
            indexes[j] = temp;
        }
        return indexes;
    }

    public static int[] GetRandom5(int n)
    {
        return GetRandom(n);
    }
}
