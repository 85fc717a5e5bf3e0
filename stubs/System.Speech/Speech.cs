// Stand-in for System.Speech (Windows speech recognition and synthesis, absent from Mono): the
// recognizer hears nothing, the synthesizer says nothing and reports each SpeakAsync as completed;
// the SRGS grammar classes only hold what they are given. Only the members the program calls.
using System;
using System.Collections.ObjectModel;

namespace System.Speech.Recognition
{
    public class RecognitionResult
    {
        public string Text { get; private set; }
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        public RecognitionResult Result { get; private set; }
    }

    public class Grammar
    {
        public Grammar(SrgsGrammar.SrgsDocument srgsDocument) { }
    }

    public class SpeechRecognizer : IDisposable
    {
        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

        public void UnloadAllGrammars() { }

        public void Dispose() { }
    }
}

namespace System.Speech.Recognition.SrgsGrammar
{
    public abstract class SrgsElement { }

    public class SrgsItem : SrgsElement
    {
        public SrgsItem(string text) { }
    }

    public class SrgsOneOf : SrgsElement
    {
        public SrgsOneOf(params SrgsItem[] items) { }
    }

    public class SrgsRule
    {
        public SrgsRule(string id, params SrgsElement[] elements) { }
    }

    public class SrgsDocument
    {
    }
}

namespace System.Speech.Synthesis
{
    public class SpeakCompletedEventArgs : EventArgs
    {
    }

    public class SpeechSynthesizer : IDisposable
    {
        public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;

        /// <summary>Says nothing and reports the prompt as spoken.</summary>
        public void SpeakAsync(string textToSpeak)
        {
            if (SpeakCompleted != null)
                SpeakCompleted(this, new SpeakCompletedEventArgs());
        }

        public void Dispose() { }
    }
}

namespace System.Speech.AudioFormat
{
    // The program only names this namespace in using lines; this is the smallest of its types.
    public enum AudioChannel { Mono = 1, Stereo = 2 }
}
