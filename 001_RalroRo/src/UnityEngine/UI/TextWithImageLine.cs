using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// One row that lays out strings, numbers and sprites in argument order, reusing child Text and
    /// Image objects.
    /// </summary>
    public class TextWithImageLine : UIBehaviour
    {
        public Text text;
        public Image image;
        public Color DefaultTextColor;

        private Color currentTextColor;
        private Vector2 textsize;
        private Vector2 imagesize;
        private bool imagesizeChanged;
        private int fontSize;
        private List<Text> texts = new List<Text>();
        private List<Image> images = new List<Image>();
        private int textindex;
        private int spriteindex;
        private int totalindex;

        public void Setup()
        {
            texts.AddRange(GetComponentsInChildren<Text>());
            images.AddRange(GetComponentsInChildren<Image>());
        }

        /// <summary>
        /// Options apply only to the items after them and reset on each call. Children beyond the
        /// ones used are hidden.
        /// </summary>
        public void Set(params object[] args)
        {
            textindex = 0;
            spriteindex = 0;
            totalindex = 0;

            // Remove maxsize
            textsize = new Vector2(-1, -1);

            if (image)
            {
                // The image template must carry a LayoutElement.
                imagesize = new Vector2(image.GetComponent<LayoutElement>().preferredWidth, image.GetComponent<LayoutElement>().preferredHeight);
            }

            fontSize = text.fontSize;
            currentTextColor = DefaultTextColor;

            foreach (object arg in args)
            {
                Draw(arg);
            }

            for (int i = textindex; i < texts.Count; i++)
            {
                texts[i].gameObject.SetActive(false);
            }

            for (int j = spriteindex; j < images.Count; j++)
            {
                images[j].gameObject.SetActive(false);
            }
        }

        public void Draw(object arg)
        {
            // Options change state only and draw nothing.
            if (arg is TextWithImageLineOption)
            {
                TextWithImageLineOption textWithImageLineOption = (TextWithImageLineOption)arg;

                switch (textWithImageLineOption.OptionType)
                {
                    case TextWithImageLineOptionType.SetColor:
                        currentTextColor = ((Color)textWithImageLineOption.param);
                        break;

                    case TextWithImageLineOptionType.BackToDefaultColor:
                        currentTextColor = DefaultTextColor;
                        break;

                    case TextWithImageLineOptionType.MaxSize:
                        // Caps the size of both text and images for the items that follow.
                        textsize = ((Vector2)textWithImageLineOption.param);
                        imagesize = ((Vector2)textWithImageLineOption.param);
                        break;

                    case TextWithImageLineOptionType.FontSize:
                        // Convert accepts any numeric boxed value, not only int.
                        fontSize = System.Convert.ToInt32(textWithImageLineOption.param);
                        break;

                    case TextWithImageLineOptionType.ImageSize:
                        imagesize = ((Vector2)textWithImageLineOption.param);
                        break;
                }

                return;
            }
            else if (arg is string || arg is int || arg is float)
            {
                if (texts.Count <= textindex)
                {
                    Text clone = Instantiate(text);
                    clone.transform.SetParent(text.transform.parent, false);
                    clone.transform.SetAsLastSibling();
                    texts.Add(clone);
                }

                texts[textindex].fontSize = fontSize;
                texts[textindex].gameObject.SetActive(true);
                texts[textindex].text = arg.ToString();
                LayoutElement layout = texts[textindex].GetComponent<LayoutElement>();

                if (layout)
                    layout.preferredWidth = textsize.x;

                // totalindex keeps texts and images interleaved in the sibling order they were
                // passed in.
                texts[textindex].transform.SetSiblingIndex(totalindex);
                texts[textindex].color = currentTextColor;

                textindex++;
                totalindex++;
                return;
            }
            else if (arg is Sprite)
            {
                // The template image becomes the first pooled image. Setup may already have added
                // it.
                if (images.Count == 0)
                {
                    images.Add(image);
                }

                if (images.Count <= spriteindex)
                {
                    Image image = Instantiate(this.image);
                    image.transform.SetParent(this.image.transform.parent, false);
                    image.transform.SetAsLastSibling();
                    images.Add(image);
                }

                LayoutElement layout = images[spriteindex].GetComponent<LayoutElement>();
                images[spriteindex].gameObject.SetActive(true);
                layout.preferredWidth = imagesize.x;
                layout.preferredHeight = imagesize.y;
                images[spriteindex].transform.SetSiblingIndex(totalindex);
                images[spriteindex].sprite = arg as Sprite;

                spriteindex++;
                totalindex++;
                return;
            }
            else if (arg is object[])
            {
                // Nested arrays are flattened in order.
                foreach (object arg2 in arg as object[])
                {
                    Draw(arg2);
                }
                return;
            }
            else if (arg != null)
            {
                Debug.LogError(arg.GetType());
                return;
            }
        }
    }
}
