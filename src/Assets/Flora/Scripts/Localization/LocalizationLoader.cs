/*
 * Pushes a loading-screen text unit onto the on-screen label and onto the preloader's lblText,
 * both set to the same string.
 */
using Assets.CommonB;

namespace Assets.Flora.Scripts.Localization
{
    public class LocalizationLoader : LocalizationBase<LocalizationLoaderUnit>
    {
        public PreloaderExtract preloaderExtract;
        public UILabel label;

        public override void Execute(LocalizationLoaderUnit unit)
        {
            // загрузочный экран
            label.text = unit.text;
            preloaderExtract.lblText = unit.text;
        }
    }
}
