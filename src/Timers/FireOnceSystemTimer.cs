/*
 * Timer that disables itself before each tick's handlers run, so each enabling yields one tick.
 */
namespace Alrato.Telamon.Framework.General.Timers
{
    public class FireOnceSystemTimer : SystemTimer
    {
        protected override void BeforeTickEvent()
        {
            Enabled = false;
        }
    }
}
