using System;
using UnityEngine;

public class SO_TradingPost_Buyable : ScriptableObject
{
    /// <summary>
    /// One post's offer: what it gives, what it costs, how many are left and the tier it needs.
    /// </summary>
    [Serializable]
    public class Instance
    {
        public Cost reward;
        public Cost[] cost;
        public int stock;
        public TradingPost.Tier tier;
    }
}
