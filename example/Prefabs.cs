using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The prefabs every scene may load: the dialog, its text line, the digits and the Number
    /// readouts (each registered under the name of the Number objects that load it).
    /// </summary>
    public static class Prefabs
    {
        public static void Register()
        {
            Engine.RegisterResource("Text", () => Engine.BuildPrefab("Text", go =>
            {
                go.AddComponent<TextMesh>();
                go.AddComponent<MeshRenderer>();
            }));
            Engine.RegisterResource("Dialog", () => Engine.BuildPrefab("Dialog", Dialog));
            for (int i = 0; i < 10; i++)
            {
                string digit = i.ToString();
                Engine.RegisterResource(digit, () => Engine.BuildPrefab(digit, go => go.AddComponent<SpriteRenderer>().sprite = new Sprite(0.2f, 0.3f)));
            }
        }

        /// <summary>Dialog: the text's base line, Ok (6_an1_*) and Cancel (6_an2_*) buttons.</summary>
        static void Dialog(GameObject go)
        {
            go.AddComponent<Dialog>();
            Make("Text", go, 0, 0.5f, -1);
            GameObject ok = Sprite("6_an1_1", go, 1.1f, -0.6f, -1, 0.8f);
            Add<Button>(ok);
            Add<TempDown>(ok);
            Add<TempUp>(ok);
            Sprite("6_an1_2", go, 1.1f, -0.6f, -0.5f, 0.8f);
            GameObject cancel = Sprite("6_an2_1", go, -1.1f, -0.6f, -1, 0.8f);
            Add<Button>(cancel);
            Add<TempDownCancel>(cancel);
            Add<UpCancel>(cancel);
            Sprite("6_an2_2", go, -1.1f, -0.6f, -0.5f, 0.8f);
        }

        /// <summary>
        /// A Number readout in the scene; a longer number loads more of it by this object's name,
        /// so that name is registered as a prefab too.
        /// </summary>
        public static GameObject Number(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
        {
            Engine.RegisterResource(name, () => Engine.BuildPrefab(name, NumberParts));
            GameObject go = Make(name, parent, x, y, z);
            NumberParts(go);
            return go;
        }

        static void NumberParts(GameObject go)
        {
            Add<Number>(go, n =>
            {
                for (int i = 0; i < 10; i++)
                {
                    n.numberList[i] = (GameObject)Resources.Load(i.ToString());
                }
            });
        }
    }
}
