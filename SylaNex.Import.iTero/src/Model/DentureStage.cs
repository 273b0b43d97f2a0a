/*
 * Four denture stages numbered 1 to 4 as static instances. Unlike the other catalogs they set no
 * TranslationKey, so the base lookup finds the matching instance but returns its null key.
 */
namespace SylaNex.Import.iTero.Model
{
    public class DentureStage : iTeroRxDefine
    {
        public DentureStage() : base() { }

        public static readonly DentureStage CustomTray = new DentureStage()
        {
            Id = 1,
            Name = "Custom Tray"
        };

        public static readonly DentureStage BiteRim = new DentureStage()
        {
            Id = 2,
            Name = "Bite Rim"
        };

        public static readonly DentureStage TryIn = new DentureStage()
        {
            Id = 3,
            Name = "Try-in"
        };

        public static readonly DentureStage FinishFinal = new DentureStage()
        {
            Id = 4, 
            Name = "Finish Final"
        };
    }
}
