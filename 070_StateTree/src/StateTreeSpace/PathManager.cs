/*
 * Splits a slash-separated path into segments so tree lookups can consume the first segment and
 * pass the rest on to a child node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StateTree.StateTreeSpace
{
    public class PathManager
    {
        private List<string> PathItems = new List<string>();

        public PathManager(string path)
        {
            PathItems = SplitPathItems(path);
        }

        public string CurrentItem
        {
            get
            {
                if (PathItems.Count == 0) return string.Empty;
                return PathItems[0];
            }
        }

        public int DeepItemsCount
        {
            get { return PathItems.Count; }
        }

        /// <summary>
        /// All segments after the first, rejoined with '/'. For example, "a/b/c" gives "b/c", and
        /// one or zero segments give an empty string.
        /// </summary>
        public string LastPath
        {
            get
            {
                if (PathItems.Count <= 1) return string.Empty;
                List<string> paths = PathItems.GetRange(1, PathItems.Count - 1);
                return string.Join("/", paths.ToArray());
            }
        }

        /// <summary>
        /// Empty segments are dropped, so "/a//b/" yields [a, b], and "///" yields no segments at
        /// all.
        /// </summary>
        private List<string> SplitPathItems(string path)
        {
            string[] parts = path.Split(new char[] { '/' });
            List<string> result = new List<string>();
            foreach (string part in parts)
            {
                if (string.IsNullOrEmpty(part)) continue;
                result.Add(part);
            }

            return result;
        }
    }
}
