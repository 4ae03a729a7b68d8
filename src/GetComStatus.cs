/*
 * Builds a snapshot of every computer set in the scene, pairing each one's quality with a
 * condition band. GetAllComStats finds the objects carrying the three computer-set tags, clears a
 * shared static list and lets Helper append one ComStats per object: poor sets first, then
 * average, then best.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetComStatus : MonoBehaviour {
    public class ComStats
    {
        public Quality m_quality;
        public Condition m_condition;
    }
    
    /// <summary>
    /// Every call reuses this one list, so a caller still holding the returned list will see it
    /// cleared and refilled by the next call.
    /// </summary>
    static List<ComStats> m_ret = new List<ComStats>();
    
    public enum Condition { Spoiled, Bad, Normal, Good}
    public enum Quality { Poor, Average, Best}

    public static List<ComStats> GetAllComStats()
    {
        GameObject[] poorGo = GameObject.FindGameObjectsWithTag("PoorComSet");
        GameObject[] avgGo = GameObject.FindGameObjectsWithTag("AvgComSet");
        GameObject[] bestGo = GameObject.FindGameObjectsWithTag("BestComSet");
        m_ret.Clear();

        Helper(poorGo);
        Helper(avgGo);
        Helper(bestGo);

        return m_ret;
    }

    static void Helper(GameObject[] go1)
    {
        for (int i = 0; i < go1.Length; i++)
        {
            Computer c = go1[i].GetComponent<Computer>();
            ComStats ret = new ComStats();
            // The checks run from spoiled down to good. A computer at condition 0 that is not yet
            // flagged spoiled matches none of them and keeps the enum default, Spoiled.
            if (c.IsSpoiled())
            {
                ret.m_condition = Condition.Spoiled;
            }
            else if (c.IsBursting())
            {
                ret.m_condition = Condition.Bad;
            }
            else if (c.IsNormalCondition())
            {
                ret.m_condition = Condition.Normal;
            }
            else if (c.IsGoodCondition())
            {
                ret.m_condition = Condition.Good;
            }

            switch (c.m_quality)
            {
                case (Computer.Quality.Poor):
                    ret.m_quality = Quality.Poor;
                    break;
                case (Computer.Quality.Average):
                    ret.m_quality = Quality.Average;
                    break;
                case (Computer.Quality.Best):
                    ret.m_quality = Quality.Best;
                    break;
            }
            m_ret.Add(ret);
        }
    }
}
