// Replaces TrieNet (Gma.DataStructures.StringSearch): a substring trie, written from this project's callers.
using System.Collections.Generic;
using System.Linq;

namespace Gma.DataStructures.StringSearch
{
    public interface ITrie<TValue>
    {
        void Add(string key, TValue value);
        IEnumerable<TValue> Retrieve(string query);
    }

    /// <summary>
    /// Every suffix of each key is stored, so Retrieve finds the values whose key contains the query.
    /// </summary>
    public class PatriciaTrie<TValue> : ITrie<TValue>
    {
        private readonly Dictionary<char, PatriciaTrie<TValue>> children = new Dictionary<char, PatriciaTrie<TValue>>();
        private readonly List<TValue> values = new List<TValue>();

        public void Add(string key, TValue value)
        {
            for (int start = 0; start < key.Length; start++)
            {
                var node = this;
                for (int i = start; i < key.Length; i++)
                {
                    if (!node.children.TryGetValue(key[i], out var next))
                    {
                        next = new PatriciaTrie<TValue>();
                        node.children.Add(key[i], next);
                    }
                    node = next;
                }
                if (!node.values.Contains(value))
                {
                    node.values.Add(value);
                }
            }
        }

        /// <summary>
        /// TrieNet's PatriciaTrie matches only keys that begin with the query. Because Add stores
        /// every suffix here, this stub also matches keys that contain the query anywhere, as
        /// TrieNet's suffix tries do.
        /// </summary>
        public IEnumerable<TValue> Retrieve(string query)
        {
            var node = this;
            foreach (char c in query)
            {
                if (!node.children.TryGetValue(c, out node))
                {
                    return Enumerable.Empty<TValue>();
                }
            }
            return node.Collect().Distinct();
        }

        private IEnumerable<TValue> Collect()
        {
            return values.Concat(children.Values.SelectMany(child => child.Collect()));
        }
    }
}
