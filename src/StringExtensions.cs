/*
 * Adds CountOf, which sums the non-overlapping occurrences of each search string:
 * "aaaa".CountOf("aa") is 2.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public static class StringExtensions
{
    /// <summary>
    /// 文字列中に検索文字列が何個含まれるか返却
    /// </summary>
    /// <param name="self">文字列</param>
    /// <param name="strArray">検索文字列</param>
    public static int CountOf(this string self, params string[] strArray)
    {
        int retCnt = 0;
        foreach (var str in strArray)
        {
            // An empty string would be found at every index and the search would never advance, so
            // it is skipped.
            if (str == "")
                continue;
            int index = self.IndexOf(str, 0);
            while (index != -1)
            {
                retCnt++;
                index = self.IndexOf(str, index + str.Length);
            }
        }
        return retCnt;
    }
}
