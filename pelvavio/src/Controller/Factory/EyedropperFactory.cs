/*
 * Builds an eyedropper control from a ControlDummy. A PlainButton, either icon-only or with text,
 * is wrapped in a PipetteButton. The PipetteButton gets the dummy's name, its pick mode and the
 * Filter. One shared instance is reached through getInstance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pelvavio.Base;
using pelvavio.Windows.Forms;
using pelvavio.Interface;
using pelvavio.Controller.Pipette;
using pelvavio.Interface.Types;
using Languages;
using ImagesCPP;

namespace pelvavio.Controller.Factory
{
    internal class EyedropperFactory : IControlFactory
    {
        #region member

        private static EyedropperFactory _instance =
            new EyedropperFactory();

        #endregion member

        private EyedropperFactory()
        { }

        internal static EyedropperFactory getInstance()
        {
            return _instance;
        }

        public Control buildFromControlDummy(Filter filter, ControlDummy dummy)
        {
            // Returns null for any other control type, leaving the dummy to another factory.
            if (dummy.ControlType != Base.ControlTypes.Eyedropper)
                return null;

            string text = "";
            if (dummy.Attributes.ContainsKey("text"))
            {
                text = Language.Instance.getStringForId((string)dummy.Attributes["text"]);
            }

            PlainButton b;
            // With no text attribute, or a text that resolves to empty, the button shows three
            // images at 16 by 16. Otherwise it is a 75 by 20 text button.
            if (text.Length == 0)
            {
                b = new PlainButton(ImageContainer.Instance[ImageEnum._ico_cp_hand_icon],
                    ImageContainer.Instance[ImageEnum._ico_watchpoint],
                    ImageContainer.Instance[ImageEnum._ico_already_changed],
                    true);

                b.Size = new Size(16, 16);
            }
            else
            {
                b = new PlainButton(true);
                b.Text = text;
                b.Size = new Size(75, 20);
            }

            string name = dummy.Name;

            b.Name = name;

            if (dummy.Attributes.ContainsKey("enabled"))
            {
                b.Enabled = string.Compare((string)dummy.Attributes["enabled"], "true", true) == 0;
            }

            // Neither docked nor anchored, the button keeps its fixed size when its parent is
            // resized.
            b.Dock = DockStyle.None;
            b.Anchor = AnchorStyles.None;

            PipetteButton pb = new PipetteButton(b);
            pb.Name = name;

            if (dummy.Attributes.ContainsKey("mode"))
            {
                // The mode is matched in lower case. Any other value leaves the PipetteButton's
                // default mode.
                string mode = ((string)dummy.Attributes["mode"]).ToLower();
                switch (mode)
                {
                    case "color": pb.Mode = Mode.Color;
                        break;
                    case "coordinates": pb.Mode = Mode.Coordinates;
                        break;
                    case "viewcoordinates": pb.Mode = Mode.ViewCoordinates;
                        break;
                }
            }

            pb.Filter = filter;
            return pb;
        }
    }
}
