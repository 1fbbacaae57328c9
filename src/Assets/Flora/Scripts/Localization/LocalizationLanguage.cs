/*
 * Applies a language unit to a set of buttons and converts a plain-text list into key/value
 * localization files. Execute walks the direct children of root, gathers the unit's audio clips
 * for each child that has BtnOpenSliderInfo by matching name prefix, orders them and assigns them,
 * and points localization at the unit's text asset. Update polls the rename and parse inspector
 * flags every frame and clears each one before running its action, so each action fires once per
 * tick of the flag. Parse reads Parse_me/parse_me.txt and writes its output files into the same
 * folder.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using Assets.CommonB;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationLanguage : LocalizationBase<LocalizationUnit>
    {
        /// <summary>
        /// This is a relative path, so it resolves against the process working directory.
        /// </summary>
        private const string DIR = "Parse_me";
        private const string FILE_NAME = "parse_me.txt";

        public Transform root;
        public global::Localization localization;

        public bool rename;
        public bool parse;

        private void Awake()
        {
            this.FindAndSetInNotNull(ref localization);
        }

        public override void Execute(LocalizationUnit unit)
        {
            // The children are copied to an array first, and only direct children of root are
            // visited.
            var children = root.Cast<Transform>().ToArray();

            foreach (Transform child in children)
            {
                // nothing to work
                BtnOpenSliderInfo item = child.GetComponent<BtnOpenSliderInfo>();
                if (item == null) continue;

                // const
                string audioName = child.name;

                // Find all clips by name
                AudioClip[] audios = unit.audioClips.Where(clip => clip.name.StartsWith(audioName, StringComparison.OrdinalIgnoreCase)).ToArray();
                // This is a case-sensitive match on "name", unlike the case-insensitive prefix
                // match above. If no clip matches, clipName is null and slot 0 of the result stays
                // null.
                AudioClip clipName = audios.FirstOrDefault(clip => clip.name.Contains("name"));
                // The sort below puts shorter names first. For example, apple1, apple10 and apple2
                // end up as apple1, apple2, apple10.
                AudioClip[] clips = audios.Where(clip => clip != clipName).ToArray();

                // Sorting for clips(1, 2, 3...): a shorter name first, so clip 2 comes before clip 10
                Array.Sort(clips, (v1, v2) => v1.name.Length != v2.name.Length ? v1.name.Length.CompareTo(v2.name.Length) : v1.name.CompareTo(v2.name));

                // Setting parents fields
                AudioClip[] resultClips = new AudioClip[clips.Length + 1];
                resultClips[0] = clipName; // name at first place
                Array.Copy(clips, 0, resultClips, 1, clips.Length);

                // This is reassigned with the same asset on every matching child, so it changes
                // only when at least one child has BtnOpenSliderInfo.
                localization.languages = new[] { unit.localizationTextAsset };
                item.sound = resultClips;
            }
        }

        public void Rename()
        {
        }

        private void Update()
        {
            if (rename)
            {
                // The flag is cleared before the call, so if Parse throws, the flag stays off and
                // Parse does not rerun every frame.
                rename = false;
                Rename();
            }

            if (parse)
            {
                parse = false;
                Parse();
            }
        }

        #region Parser
        /// <summary>
        /// Each non-blank line is classified by the character just before its first space. "N."
        /// with an integer N starts an item. Any other "X." opens a new output file named after the
        /// rest of the line. "N)" adds a numbered description to the current item. An unknown
        /// marker closes the open file and throws.
        /// </summary>
        private void Parse()
        {
            var allText = File.ReadAllText(Path.Combine(DIR, FILE_NAME));
            StringReader reader = new StringReader(allText);

            StreamWriter stream = null;
            bool firstItem = true;
            string parseName = null;
            int descriptionNumber = 0;

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(line.Trim())) continue;

                // deviding on two part
                var spaceIndex = line.IndexOf(' ');
                char symbol = line[spaceIndex - 1];
                // counter
                if (symbol == '.')
                {
                    // name
                    string numberStr = line.Substring(0, spaceIndex - 1);
                    int number;

                    if (int.TryParse(numberStr, out number))
                    {
                        if (firstItem)
                            firstItem = false;
                        else
                        {
                            // Two blank lines separate items within one file, and the first item
                            // after a file is opened gets none.
                            stream.WriteLine();
                            stream.WriteLine();
                        }
// name
                        string name = line.Substring(spaceIndex + 1);
                        // For example, "3. Red apple (Malus), ripe" gives the key red-apple and
                        // the caption "Red Apple (Malus), Ripe". The line written is
                        // red-apple_name, a tab, "=", a tab, then the caption.
                        parseName = name.Split('(', ',')[0].Trim().ToLower().Replace(' ', '-');
                        // The label before ')' is ignored; description numbers come from this
                        // counter, so the item's first ")" line becomes red-apple_1.
                        descriptionNumber = 0;
                        string caption = MakeCaption(name);
                        stream.WriteLine("{0}_name\t=\t{1}", parseName, caption);
                    }
                    else
                    {
                        // For example, "A. Fruits" opens fruits.txt, overwriting any existing
                        // file, and writes it as UTF-8.
                        string fileName = line.Substring(spaceIndex + 1).ToLower() + ".txt";
                        if (stream != null) stream.Close();
                        stream = new StreamWriter(Path.Combine(DIR, fileName), false, Encoding.UTF8);
                        firstItem = true;
                    }
                }
                else if (symbol == ')')
                {
                    descriptionNumber++;
                    string description = line.Substring(spaceIndex + 1);
                    stream.WriteLine("{0}_{1}\t=\t{2}", parseName, descriptionNumber, description);
                }
                else
                {
                    if (stream != null) stream.Close();
                    throw new Exception(string.Format("undefinded symbol: {0}, line: {1}", symbol, line));
                }
            }
            // This closes the last file, which the loop leaves open.
            if (stream != null) stream.Close();
        }

        /// <summary>
        /// Uppercases each character at the start of the string or after a non-letter and
        /// lowercases the rest, so "red APPLE" becomes "Red Apple".
        /// </summary>
        private string MakeCaption(string str)
        {
            var chars = str.ToArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i == 0 || !char.IsLetter(chars[i - 1]))
                {
                    chars[i] = char.ToUpper(chars[i]);
                }
                else
                {
                    chars[i] = char.ToLower(chars[i]);
                }
            }
            return new string(chars);
        }
        #endregion
    }
}
