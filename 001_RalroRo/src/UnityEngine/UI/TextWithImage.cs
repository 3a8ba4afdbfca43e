using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// List of TextWithImageLine rows, with the Line template cloned and pooled as needed.
    /// </summary>
    public class TextWithImage : UIBehaviour
    {
        public TextWithImageLine Line;
        public int usedLines;

        private List<TextWithImageLine> lines = new List<TextWithImageLine>();

        public object[][] text
        {
            set
            {
                // Lines are hidden and reused rather than destroyed.
                Clear();

                foreach (object[] line in value)
                {
                    AddLine(line);
                }
            }
        }

        public void Clear()
        {
            // The first call registers the template itself as the first pooled line.
            if (lines.Count == 0)
            {
                lines.Add(Line);
                Line.Setup();
            }

            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].gameObject.SetActive(false);
            }

            usedLines = 0;
        }

        public TextWithImageLine AddLine(params object[] args)
        {
            // A new clone is made only when every pooled line is in use.
            if (lines.Count <= usedLines)
            {
                TextWithImageLine clone = Instantiate(Line);
                clone.transform.SetParent(Line.transform.parent, false);
                clone.transform.SetAsLastSibling();
                clone.Setup();
                lines.Add(clone);
            }

            lines[usedLines].gameObject.SetActive(true);
            lines[usedLines].Set(args);
            usedLines++;

            return lines[usedLines - 1];
        }
    }
}
