/*
 * Holds one row of a dialogue script: its kind, text, characters, sound and background cues, and
 * where to jump next. The nested Goto and Position classes parse compact string fields into
 * numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueData {
    public enum Type {
        COMMENT, QUESTION, OPTION
    }
    public Type type;

    public class Goto {
        public bool valid = false;
        public int group;
        public int key;
        public Goto(string goTo) {
            // "3,12" gives group 3 and key 12. A string without a comma leaves valid false and
            // both numbers 0, and any parts after the second are ignored.
            var split = goTo.Split(',');
            if (split.Length > 1) {
                valid = true;
                group = int.Parse(split[0]);
                key = int.Parse(split[1]);
            }
        }
    }
    public Goto goTo;

    public string name;
    public string text;

    public List<string> characters;
    public List<string> charHighlights;

    public class Position {
        public int from;
        public int to;
        public Position(string fromto) {

            string[] split = fromto.Split(',');

            // Each comma-separated part overwrites from and to, so only the last part counts:
            // "2to5" gives 2 and 5, while "1to2,7" ends with both set to 7.
            foreach (string c in split) {
                string[] split2 = c.Split(new[] { "to" }, System.StringSplitOptions.RemoveEmptyEntries);

                if (split2.Length > 1) {
                    this.from = int.Parse(split2[0]);
                    this.to = int.Parse(split2[1]);
                }
                else if (split2.Length > 0) {
                    // A part that is not a number makes TryParse set both fields to 0.
                    int.TryParse(split2[0], out from);
                    int.TryParse(split2[0], out to);
                }
            }


        }
    }
    public List<Position> charPositions;
    public List<string> charFxs;

    public string voice;
    public string sound;

    public string background;
    public string bgm;
    public string vfx;
    public enum BgFx {
        NONE, FADEIN, FADEOUT, FADEINOUT
    }
    public BgFx bgfx;
}
