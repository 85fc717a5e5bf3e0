/*
 * Voice turns recognized speech into application actions and reads menu entries aloud. Initialize
 * creates the recognizer and synthesizer and seeds two system phrases. RegisterCallback then adds
 * application phrases, and OnDeviceChange rebuilds the menu phrases from the groups the menu
 * publishes. When speech is recognized, the text is compared with each item's combined group and
 * phrase text, and the first match runs its callback. Reading a list aloud speaks the first entry
 * directly, and each SpeakCompleted event then speaks the next one until the list runs out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Speech.Recognition;
using System.Speech.Recognition.SrgsGrammar;
using System.Speech.Synthesis;
using Mibedor.ICE.Desktop.Tools;

namespace Mibedor.ICE.Services
{
    internal sealed class Voice
    {
        /// <summary>
        /// Starts false, so only the "Enable Speech" and "Disable Speech" phrases have any effect
        /// until speech is switched on.
        /// </summary>
        static bool speechEnabled = false;

        static List<RecognitionItem> _sysItems;
        static List<RecognitionItem> _appItems;
        static List<RecognitionItem> _menuItems;
        static SpeechRecognizer sRecog;
        static SpeechSynthesizer sSpeak;

        /// <summary>
        /// Queue of phrases being read aloud, and the index of the next one to speak.
        /// </summary>
        static List<string> spokenItems = null;
        static int spokenItemIndex = -1;

        /// <summary>
        /// Pairs a spoken phrase with one of two callback kinds. Because it is a struct, the lists
        /// hold copies of each item.
        /// </summary>
        struct RecognitionItem
        {
            public delegate bool WordActionViewer(string text);

            /// <summary>
            /// Cached full text that recognized speech must equal. Group "Menu Toggle" with phrase
            /// "Tools" gives "Menu Toggle Tools", and a null or empty group gives just the phrase.
            /// </summary>
            string myText;
            public string Group;
            public string Phrase;
            public EventHandler CallbackMI;
            public WordActionViewer CallbackViewer;

            public RecognitionItem(string group, string phrase, EventHandler callback)
            {
                this.Group = group;
                this.Phrase = phrase;
                this.CallbackMI = callback;
                this.CallbackViewer = null;
                this.myText = FormatText(group, phrase);
            }

            public RecognitionItem(string group, string phrase, WordActionViewer callback)
            {
                this.Group = group;
                this.Phrase = phrase;
                this.CallbackMI = null;
                this.CallbackViewer = callback;
                this.myText = FormatText(group, phrase);
            }

            /// <summary>
            /// The EventHandler receives the phrase as its sender and null event args. The viewer's
            /// bool result is discarded, and an item with neither callback does nothing.
            /// </summary>
            public void ExecCallback()
            {
                if (CallbackMI != null)
                    CallbackMI(Phrase, null);
                else if (CallbackViewer != null)
                    CallbackViewer(Phrase);
            }

            public override string ToString()
            {
                return myText;
            }

            static string FormatText(string group, string phrase)
            {
                return (!string.IsNullOrEmpty(group))
                    ? string.Format("{0} {1}", group, phrase)
                    : phrase;
            }
        }

        static BasketDeviceMenu _menu;        
        static ToolStripStatusLabel _icon;



        public static void Initialize(BasketDeviceMenu menu, ToolStripStatusLabel icon)
        {
            _menu = menu;            
            _icon = icon;
            try
            {
                sRecog = new SpeechRecognizer();
                sRecog.SpeechRecognized += _speechRecognized;
                
                sSpeak = new SpeechSynthesizer();
                sSpeak.SpeakCompleted += sSpeak_SpeakCompleted;
            }
            catch (Exception ex)
            {
                Program.PostException(ex, true);
                // A null recognizer marks speech as unavailable. The public methods check it
                // before touching the item lists, which are only created below.
                sRecog = null;
            }

            if (sRecog != null)
            {
                _sysItems = new List<RecognitionItem>();
                _appItems = new List<RecognitionItem>();
                _menuItems = new List<RecognitionItem>();

                // Both system phrases go to _iceLocal, which decides on or off by whether the text
                // contains "Enable".
                _sysItems.Add(new RecognitionItem("ICE", "Enable Speech", new RecognitionItem.WordActionViewer(_iceLocal)));
                _sysItems.Add(new RecognitionItem("ICE", "Disable Speech", new RecognitionItem.WordActionViewer(_iceLocal)));

                _updateGrammar();
            }
            // Runs even when setup failed, so the icon stays hidden in that case.
            if (_icon != null) _icon.Visible = speechEnabled;
        }

        /// <summary>
        /// These items have no group, so the recognized text must equal the phrase exactly. Empty
        /// phrases and null callbacks are silently ignored. Duplicates are kept, but only the first
        /// registered one ever fires.
        /// </summary>
        public static void RegisterCallback(string phrase, EventHandler callback)
        {
            if (sRecog != null && !string.IsNullOrEmpty(phrase) && callback != null)
                _appItems.Add(new RecognitionItem(null, phrase, callback));
        }

        public static void ForceUpdate()
        {
            _updateGrammar();
        }

        /// <summary>
        /// Each group needs at least two entries: the menu name, then its items. For example,
        /// ["Tools","Scan"] yields "Menu Toggle Tools", "Menu List Tools" and "Menu Tools Scan".
        /// Single-entry groups are skipped.
        /// </summary>
        public static void OnDeviceChange()
        {
            if (sRecog != null)
            {
                if (_menu != null)
                {
                    // The old menu items are cleared even if no groups come back, but the grammar
                    // is updated only when some groups were published.
                    _menuItems.Clear();
                    List<List<string>> groups = _menu.PublishMenu();
                    if (groups.Count > 0)
                    {
                        foreach (List<string> group in groups)
                        {
                            if (group.Count > 1)
                            {
                                string name = group[0];
                                _menuItems.Add(new RecognitionItem("Menu Toggle", name, new RecognitionItem.WordActionViewer(_menu.ShowWindow)));
                                _menuItems.Add(new RecognitionItem("Menu List", name, new RecognitionItem.WordActionViewer(_listMenuItems)));
                                for (int i = 1; i < group.Count; i++)
                                    _menuItems.Add(new RecognitionItem("Menu " + name, group[i], new RecognitionItem.WordActionViewer(_menu.ShowWindow)));
                            }
                        }

                        _updateGrammar();
                    }
                }
            }
        }

        /// <summary>
        /// After this the recognizer is null, so later registrations and device changes do nothing.
        /// </summary>
        public static void Shutdown()
        {
            if (sRecog != null)
            {
                sRecog.UnloadAllGrammars();
                sRecog.Dispose();
            }
            sRecog = null;
        }

        static bool _iceLocal(string text)
        {
            speechEnabled = text.Contains("Enable");
            if (_icon != null) _icon.Visible = speechEnabled;
            return speechEnabled;
        }

        /// <summary>
        /// The text argument is the menu name. Groups ending with it are collected, but List and
        /// Toggle entries are dropped. So "Tools" speaks the items in "Menu Tools" and skips "Menu
        /// List Tools".
        /// </summary>
        static bool _listMenuItems(string text)
        {
            List<string> speakItems = new List<string>();
            foreach (RecognitionItem item in _menuItems)
            {
                if (item.Group.EndsWith(text))
                {
                    if (!item.Group.Contains("List") && !item.Group.Contains("Toggle"))
                        speakItems.Add(item.Phrase);
                }
            }

            if (speakItems.Count > 0)
            {
                // Replaces any earlier queue. The first entry is spoken here and the index moves
                // to 1, and the completion handler speaks the rest.
                spokenItems = speakItems;
                spokenItemIndex = 1;
                sSpeak.SpeakAsync(spokenItems[0]);
            }
            
            return false;
        }

        static void _updateGrammar()
        {
        }

        /// <summary>
        /// Phrases ending in "Speech" are handled even while speech is disabled, so it can be
        /// turned back on. Application items are searched before menu items.
        /// </summary>
        static void _speechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            if (e.Result.Text.EndsWith("Speech"))
            {
                _iceLocal(e.Result.Text);
            }
            else if (speechEnabled)
            {
                for (int i = 0; i < _appItems.Count; i++)
                    if (e.Result.Text == _appItems[i].ToString())
                    {
                        _appItems[i].ExecCallback();
                        return;
                    }
                for (int i = 0; i < _menuItems.Count; i++)
                    if (e.Result.Text == _menuItems[i].ToString())
                    {
                        _menuItems[i].ExecCallback();
                        return;
                    }
            }
        }

        static void sSpeak_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {
            // Once the index reaches the count it is left there, so any further completions speak
            // nothing.
            if (spokenItems != null
                && spokenItemIndex >= 0 && spokenItemIndex < spokenItems.Count)
            {
                sSpeak.SpeakAsync(spokenItems[spokenItemIndex++]);
            }
        }

        static void _menuGrammar_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            if (e.Result.Text.Contains("Menu"))
            {
            }
        }

        /// <summary>
        /// Has the same effect as _iceLocal, but reads the text from recognition event args.
        /// </summary>
        static void _speechOptions(object sender, SpeechRecognizedEventArgs e)
        {
            speechEnabled = e.Result.Text.Contains("Enable");
            if (_icon != null) _icon.Visible = speechEnabled;
        }

        static Grammar _testSRGS()
        {
            SrgsDocument options = new SrgsDocument();
            SrgsOneOf o = new SrgsOneOf(new SrgsItem[]{ new SrgsItem("Enable"), new SrgsItem("Disable") });
            SrgsRule r = new SrgsRule("VoiceOption", new SrgsElement[]{ o });
            
            return new Grammar(options);
        }
    }
}
