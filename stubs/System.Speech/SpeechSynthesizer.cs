// Stand-in for the speech device (Mono has no System.Speech): nothing is spoken; what the
// synthesizer was asked to say is kept in Spoken.
using System.Collections.Generic;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer : IDisposable
    {
        /// <summary>Every text asked to be spoken, oldest first.</summary>
        public static List<string> Spoken = new List<string>();

        public int Rate { get; set; }
        public int Volume { get; set; }

        public void SetOutputToDefaultAudioDevice() { }

        public void SpeakAsyncCancelAll() { }

        public void SpeakAsync(string textToSpeak)
        {
            Spoken.Add(textToSpeak);
        }

        public void Dispose() { }
    }
}
