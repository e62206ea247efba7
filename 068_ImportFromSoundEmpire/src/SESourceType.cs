using System;

namespace ImportFromSoundEmpire {
    /// <summary>
    /// The SoundEmpire tables an import reads (ImportParams.SourceTypes): adverts (AdvRoll),
    /// jingles (Beats) and music (BaseSong).
    /// </summary>
    [Flags]
    public enum SESourceType {
        Advertisment = 1,
        Jingle = 2,
        Music = 4
    }
}
