/*
 * Tests the three timer kinds. A shared helper sets a 20 ms interval, enables the timer, waits up
 * to five seconds for a target tick count, optionally sleeps longer, then returns the count and
 * disposes the timer. Scheduled-timer tests check that Interval equals the time until the target
 * moment, within five seconds.
 */
using System;
using System.Threading;
using Alrato.Telamon.Framework.General.Timers;
using Xunit;

namespace Alrato.Telamon.Framework.General.Tests
{
    public class TimerTests
    {
        static int Run(SystemTimer timer, int ticksToWaitFor, int settleMilliseconds)
        {
            int ticks = 0;
            using (var reached = new ManualResetEvent(false))
            using (timer)
            {
                // Interlocked keeps the count exact if Tick is raised on another thread; the event
                // is set only when the count equals ticksToWaitFor.
                timer.Tick += () => { if (Interlocked.Increment(ref ticks) == ticksToWaitFor) reached.Set(); };
                timer.Interval = TimeSpan.FromMilliseconds(20);
                timer.Enabled = true;
                Assert.True(reached.WaitOne(5000));
                // The extra sleep gives unwanted later ticks time to arrive; 200 ms is ten
                // intervals.
                Thread.Sleep(settleMilliseconds);
                return ticks;
            }
        }

        [Fact]
        public void SystemTimerTicksRepeatedly()
        {
            Assert.True(Run(new SystemTimer(), 3, 0) >= 3);
        }

        [Fact]
        public void FireOnceTimerTicksOnceAndEndsDisabled()
        {
            var timer = new FireOnceSystemTimer();
            Assert.Equal(1, Run(timer, 1, 200));
            Assert.False(timer.Enabled);
        }

        static void AssertNear(TimeSpan expected, TimeSpan actual)
        {
            // Five seconds absorbs the gap between this test's clock reading and the timer's.
            Assert.InRange(actual, expected - TimeSpan.FromSeconds(5), expected + TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void ScheduledTimerSetsTheIntervalToTheNextTime()
        {
            var timer = new ScheduledSystemTimer();
            var now = DateTime.Now;

            timer.SetTimeInDay(now.TimeOfDay.Add(TimeSpan.FromHours(1)));
            AssertNear(TimeSpan.FromHours(1), timer.Interval);

            timer.Set24HourStart();
            AssertNear(now.Date.AddDays(1) - now, timer.Interval);

            timer.SetMonthStart();
            AssertNear(new DateTime(now.Year, now.Month, 1).AddMonths(1) - now, timer.Interval);
            timer.Dispose();
        }

        [Fact]
        public void TimeAlreadyPastIsScheduledForTomorrow()
        {
            var timer = new ScheduledSystemTimer();
            // At 10:00 the target is 09:00, which has passed, so the next one is tomorrow: 23
            // hours away.
            timer.SetTimeInDay(DateTime.Now.TimeOfDay.Subtract(TimeSpan.FromHours(1)));
            AssertNear(TimeSpan.FromHours(23), timer.Interval);
            timer.Dispose();
        }
    }
}
