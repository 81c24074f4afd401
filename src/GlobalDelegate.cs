using System;
using PribeZa.UI;

namespace FruitGarden
{
    public static class GlobalDelegate
    {
        public static Action OnButtonClick = () => SoundManager.PlaySoundEffect("Sounds/click");

        /// <summary>
        /// A notice that a page is closing; nothing in this part hooks it.
        /// </summary>
        public static Action<TTUIPage> OnPageHide = page => { };
    }
}
