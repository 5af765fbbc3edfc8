/*
 * Renders the running scene as plain text. Screen first walks every root, active or not, and
 * collects each Number's private child link through reflection, so a chain of digits is printed
 * once on its head. It then prints either the subtree at a given path or every active root
 * followed by Progress. Print writes one line per active object with its world position, any
 * TextMesh text and any Number's digits, and does not descend into a Number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The player's screen as text: the scene, every active object with its position and what it
    /// shows, then the player's progress.
    /// </summary>
    public static class Look
    {
        /// <summary>
        /// Reads Number's non-public instance field child, which links one digit object to the
        /// next; if that field is renamed, this is null and every GetValue call throws.
        /// </summary>
        static readonly FieldInfo numberChild = typeof(Number).GetField("child", BindingFlags.NonPublic | BindingFlags.Instance);

        public static string Screen(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("scene " + Engine.ActiveScene);
            // Tails are the Numbers that are some other Number's child; Print skips them wherever
            // they sit because the head's Digits already includes them.
            HashSet<GameObject> tails = new HashSet<GameObject>();
            List<GameObject> roots = Engine.Roots();
            foreach (GameObject root in roots)
            {
                foreach (Number n in All(root).Select(g => g.GetComponent<Number>()).Where(n => n != null))
                {
                    Number child = (Number)numberChild.GetValue(n);
                    if (child != null)
                    {
                        tails.Add(child.gameObject);
                    }
                }
            }
            if (path != null)
            {
                // GameObject.Find matches only active objects and accepts a slash path such as
                // UI/Book; this mode leaves out Progress.
                GameObject start = GameObject.Find(path);
                if (start == null)
                {
                    return "no object " + path;
                }
                Print(sb, start, PathOf(start), tails);
                return sb.ToString().TrimEnd();
            }
            // Inactive roots are skipped here, and Print's activeInHierarchy check drops inactive
            // descendants.
            foreach (GameObject root in roots.Where(r => r.activeSelf))
            {
                Print(sb, root, root.name, tails);
            }
            sb.AppendLine(Progress());
            return sb.ToString().TrimEnd();
        }

        /// <summary>Jewel, coin, this run's counts, the maps and every hero.</summary>
        public static string Progress()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("jewel " + Global.playerData.jewel + ", coin " + Global.playerData.coin + ", stones " + Global.stoneCount
                + ", kills " + Global.killCount + ", crystals " + Global.coinCurrentGame + ", map level " + Global.currentMapLevel
                + ", best map " + Global.maxMapLevel + ", selected " + Global.selectHeroId);
            foreach (Hero h in Global.playerData.herosList)
            {
                sb.AppendLine("hero " + h.id + ": level " + h.level + ", star " + h.starLevel + (h.isLocked ? ", locked" : ", unlocked"));
            }
            return sb.ToString().TrimEnd();
        }

        static IEnumerable<GameObject> All(GameObject go)
        {
            // Pre-order over the whole hierarchy, each object before its children, inactive ones
            // included.
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                foreach (GameObject g in All(go.transform.GetChild(i).gameObject))
                {
                    yield return g;
                }
            }
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            // Builds the same slash path Print prints, e.g. UI/Book/TextName.
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.gameObject.name + "/" + path;
            }
            return path;
        }

        static void Print(StringBuilder sb, GameObject go, string path, HashSet<GameObject> tails)
        {
            if (!go.activeInHierarchy || tails.Contains(go))
            {
                return;
            }
            sb.Append(path).Append(' ').Append(go.transform.position.ToString());
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null)
            {
                sb.Append(" \"").Append(text.text).Append('"');
            }
            Number number = go.GetComponent<Number>();
            if (number != null)
            {
                sb.Append(" number ").Append(Digits(number));
            }
            sb.AppendLine();
            // A Number's children are its digit images, already summed up by Digits, so they are
            // not listed.
            if (number != null)
            {
                return;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                Print(sb, child, path + "/" + child.name, tails);
            }
        }

        /// <summary>The digits a Number chain shows: each link's visible digit.</summary>
        public static string Digits(Number number)
        {
            string digits = "";
            // Follows child links until null; in each link the index of the first fully opaque
            // digit object is the digit, so links showing 4 then 2 give "42", and a link with
            // nothing opaque adds no digit.
            for (Number n = number; n != null; n = (Number)numberChild.GetValue(n))
            {
                for (int i = 0; i < n.numberList.Length; i++)
                {
                    Renderer r = n.numberList[i] == null ? null : n.numberList[i].GetComponent<Renderer>();
                    if (r != null && r.material.color.a >= 1)
                    {
                        digits += i;
                        break;
                    }
                }
            }
            return digits;
        }
    }
}
