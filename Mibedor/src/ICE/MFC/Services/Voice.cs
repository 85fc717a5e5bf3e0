/*
 * Maps recognized speech to registered actions and device-menu buttons, and can read lists of
 * items aloud. Initialize creates a shared recognizer and synthesizer and the three static item
 * lists. RegisterCallback and OnDeviceChange fill those lists. _speechRecognized compares each
 * recognized text with the items' ToString values to pick a callback to run. Results only reach a
 * callback while speechEnabled is true, and a phrase ending in "Speech" switches that flag. Spoken
 * lists are read one item at a time, each SpeakCompleted event starting the next item.
 */
namespace Mibedor.ICE.MFC.Services
{
    using Desktop;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Speech;
    using System.Speech.Recognition;
    using System.Speech.Recognition.SrgsGrammar;
    using System.Speech.Synthesis;
    using System.Speech.AudioFormat;

    internal sealed class Voice
    {
        /// <summary>
        /// Starts false, so recognized phrases run no callbacks until a phrase ending in "Speech"
        /// and containing "Enable" sets it.
        /// </summary>
        private static Boolean speechEnabled = false;

        private static List<String> spokenItems = null;
        /// <summary>
        /// Index of the next item to speak, used by sSpeak_SpeakCompleted, which speaks that item
        /// and then increments it.
        /// </summary>
        private static Int32 spokenItemIndex = -1;

        #region VoiceItem
        /// <summary>
        /// Pairs a phrase, and an optional group prefix, with one of two callback kinds. The text
        /// it is matched on is built once, in the constructor.
        /// </summary>
        private struct RecognitionItem
        {
            private String myText;

            public String Group;
            public String Phrase;
            public EventHandler CallbackMI;
            public WordActionViewer CallbackViewer;

            public RecognitionItem(String group, String phrase, EventHandler callback)
            {
                this.Group = group;
                this.Phrase = phrase;
                this.CallbackMI = callback;
                this.CallbackViewer = null;
                this.myText = FormatText(group, phrase);
            }

            public RecognitionItem(String group, String phrase, WordActionViewer callback)
            {
                this.Group = group;
                this.Phrase = phrase;
                this.CallbackMI = null;
                this.CallbackViewer = callback;
                this.myText = FormatText(group, phrase);
            }

            /// <summary>
            /// CallbackMI wins if both are set, and it receives the phrase as the sender with null
            /// event args.
            /// </summary>
            public void ExecCallback()
            {
                if (this.CallbackMI != null)
                    this.CallbackMI(this.Phrase, null);
                else if (this.CallbackViewer != null)
                    this.CallbackViewer(this.Phrase);
            }

            public override string ToString()
            {
                return myText;
            }

            /// <summary>
            /// With group "Menu Toggle" and phrase "Printer", the result is "Menu Toggle Printer".
            /// A null or empty group gives just the phrase.
            /// </summary>
            private static String FormatText(String group, String phrase)
            {
                return (!String.IsNullOrEmpty(group))
                    ? String.Format("{0} {1}", group, phrase)
                    : phrase;
            }

            public delegate Control WordActionViewer(String text);
        }
        #endregion

        #region COntrols
        private static List<RecognitionItem> _sysItems;
        private static List<RecognitionItem> _appItems;
        private static List<RecognitionItem> _menuItems;

        private static SpeechRecognizer sRecog;
        private static SpeechSynthesizer sSpeak;
        
        private static BasketDeviceMenu _menu;
        private static ToolStripStatusLabel _icon;

        /// <summary>
        /// Must run before the other members, since they rely on the fields it sets.
        /// </summary>
        public static void Initialize(BasketDeviceMenu menu, ToolStripStatusLabel icon)
        {
            _menu = menu;
            _icon = icon;

            try
            {
                sRecog = new SpeechRecognizer();
                sRecog.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(_speechRecognized);

                sSpeak = new SpeechSynthesizer();
                sSpeak.SpeakCompleted += new EventHandler<SpeakCompletedEventArgs>(sSpeak_SpeakCompleted);
            }
            catch (Exception x)
            {
                // If either constructor throws, sRecog is cleared and the lists below stay null.
                // The null sRecog then makes RegisterCallback and OnDeviceChange do nothing.
                Program.PostException(x, true);
                sRecog = null;
            }

            if (sRecog != null)
            {
                _sysItems = new List<RecognitionItem>();
                _appItems = new List<RecognitionItem>();
                _menuItems = new List<RecognitionItem>();

                _updateGrammar();
            }

            if (_icon != null)
                _icon.Visible = speechEnabled;
        }

        /// <summary>
        /// App items have no group, so a recognized text must equal the phrase exactly to run this
        /// callback.
        /// </summary>
        public static void RegisterCallback(String phrase, EventHandler callback)
        {
            if (sRecog != null && !String.IsNullOrEmpty(phrase) && callback != null)
                _appItems.Add(new RecognitionItem(null, phrase, callback));
        }

        public static void ForceUpdate()
        {
            _updateGrammar();
        }

        /// <summary>
        /// Rebuilds the menu items from the menu's published device lists. In each list, entry 0
        /// names the device and the rest are its buttons. For example, ["Scanner", "Open"] adds
        /// "Menu Toggle Scanner" and "Menu Scanner Open". Lists with fewer than two entries are
        /// skipped. If no device lists come back, the items are still cleared but the grammar is
        /// not updated.
        /// </summary>
        public static void OnDeviceChange()
        {
            if (sRecog != null)
            {
                if (_menu != null)
                {
                    _menuItems.Clear();
                    List<List<String>> devices = _menu.PublishMenu();
                    if (devices.Count > 0)
                    {
                        foreach (List<String> buttons in devices)
                        {
                            if (buttons.Count > 1)
                            {
                                String delegator = buttons[0];
                                _menuItems.Add(new RecognitionItem("Menu Toggle", delegator, _menu.ShowWindow));
                                for (Int32 i = 1; i < buttons.Count; i++)
                                    _menuItems.Add(new RecognitionItem("Menu " + delegator, buttons[i], _menu.ShowWindow));
                            }
                        }
                        _updateGrammar();
                    }
                }
            }
        }

        public static void Shutdown()
        {
            if (sRecog != null)
            {
                sRecog.UnloadAllGrammars();
                sRecog.Dispose();
            }
            // Once sRecog is null, RegisterCallback and OnDeviceChange no longer do anything.
            sRecog = null;
        }

        private static Boolean _iceLocal(String text)
        {
            // A case-sensitive check, so "Disable Speech" gives false and "Enable Speech" gives
            // true.
            speechEnabled = text.Contains("Enable");
            if (_icon != null)
                _icon.Visible = speechEnabled;
            return speechEnabled;
        }

        /// <summary>
        /// Speaks the phrases of every menu item whose group ends with text, skipping "Toggle" and
        /// "List" groups. For example, text "Scanner" collects the buttons under "Menu Scanner".
        /// Any list still being spoken is replaced. The method returns false in every case.
        /// </summary>
        private static Boolean _listMenuItems(String text)
        {
            List<String> items = new List<String>();
            foreach (RecognitionItem ri in _menuItems)
            {
                if (ri.Group.EndsWith(text))
                {
                    if (ri.Group.Contains("List") || ri.Group.Contains("Toggle")) continue;
                    items.Add(ri.Phrase);
                }
            }
            if (items.Count > 0)
            {
                spokenItems = items;
                // Item 0 is spoken here, so the index already points at item 1 for the completion
                // handler.
                spokenItemIndex = 1;
                sSpeak.SpeakAsync(spokenItems[spokenItemIndex-1]);
            }
            return false;
        }

        private static void _updateGrammar()
        {
        }

        #endregion

        private static void _speechRecognized(Object sender, SpeechRecognizedEventArgs e)
        {
            // Toggle phrases are handled before the enabled check, so speech can be turned back on
            // while disabled.
            if (e.Result.Text.EndsWith("Speech"))
            {
                _iceLocal(e.Result.Text);
                return;
            }

            if (speechEnabled)
            {
                // App items are searched before menu items, and only the first item whose text
                // matches runs.
                for (Int32 i = 0; i < _appItems.Count; i++)
                {
                    if (e.Result.Text == _appItems[i].ToString())
                    {
                        _appItems[i].ExecCallback();
                        return;
                    }
                }
                for (Int32 i = 0; i < _menuItems.Count; i++)
                {
                    if (e.Result.Text == _menuItems[i].ToString())
                    {
                        _menuItems[i].ExecCallback();
                        return;
                    }
                }
            }
        }

        private static void sSpeak_SpeakCompleted(Object sender, SpeakCompletedEventArgs e)
        {
            // Speak next item in list
            if (spokenItems != null && spokenItemIndex >= 0 && spokenItemIndex < spokenItems.Count)
            {
                // The post-increment moves the index past the item just started. Once it reaches
                // the count, reading stops.
                sSpeak.SpeakAsync(spokenItems[spokenItemIndex++]);
            }
        }

        private static void _menuGrammar_SpeechRecognized(Object sender, SpeechRecognizedEventArgs e)
        {
            if (e.Result.Text.Contains("Menu"))
            {
            }
        }

        /// <summary>
        /// Uses the same case-sensitive "Enable" test as _iceLocal and keeps the status icon in
        /// step with the flag.
        /// </summary>
        private static void _speechOptions(Object sender, SpeechRecognizedEventArgs e)
        {
            speechEnabled = e.Result.Text.Contains("Enable");

            if (_icon != null)
                _icon.Visible = speechEnabled;
        }

        private static Grammar _testSRGS()
        {
            SrgsDocument document = new SrgsDocument();
            // Builds a choice between the two words "Enable" and "Disable".
            SrgsOneOf toggle = new SrgsOneOf(new SrgsItem[] { new SrgsItem("Enable"), new SrgsItem("Disable") });
            SrgsRule speech = new SrgsRule("VoiceOption", new SrgsElement[] { toggle });
            return new Grammar(document);
        }
    }
}
