using System;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Alrato.Telamon.Framework.General.Timers
{
    /// <summary>
    /// System.Threading.Timer based timer; suitable for used within services.  All events
    /// handled within this timer occur on a worker thread.
    /// </summary>
    public class SystemTimer : IDisposable
    {
        public const int Infinite = Timeout.Infinite;

        private Timer timer;

        private TimeSpan interval = TimeSpan.FromMilliseconds(500);
        private bool enabled;
        private bool disposed;

        public SystemTimer()
        {
            AutoResetEvent are = new AutoResetEvent(false);
            timer = new Timer(OnTick, are, Timeout.Infinite, Timeout.Infinite);
        }

        private void OnTick(object state)
        {
            BeforeTickEvent();

            AutoResetEvent are = (AutoResetEvent)state;
            are.Set();

            // fire event externally
            Delegate_Tick handler = tickHandler;
            if(handler != null)
			{
				handler();
			}

			AfterTickEvent();
        }
#pragma warning disable 1591
        protected virtual void BeforeTickEvent() { }
        protected virtual void AfterTickEvent() { }
#pragma warning restore 1591
        /// <summary>
        /// Gets or sets the interval to be used by the timer.
        /// </summary>
        public TimeSpan Interval
        {
            set
            {
                if(interval == value)
                {
                    return;
                }
                interval = value;

                SetTimer();
            }
            get { return interval; }
        }

        private void SetTimer()
        {
            if(timer == null)
            {
                return;
            }

            if(enabled)
            {
                timer.Change((long)interval.TotalMilliseconds, (long)interval.TotalMilliseconds);
            }
            else
            {
                timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Turns the timer's firing of events on and off.
        /// </summary>
        /// <remarks>This is an indirect into the .NET Timer 'stop'.</remarks>
        public bool Enabled
        {
            set
            {
                enabled = value;
                SetTimer();
            }
            get { return enabled; }
        }

        #region disposability

        private void GuardDisposed()
        {
            if(disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Shuts down the interval timer.  Prevents further events from firing.
        /// </summary>
        public void Dispose()
        {
            if(disposed)
            {
                return;
            }

            disposed = true;
            timer.Dispose();
            timer = null;

            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The signature of the tick event.
        /// </summary>
        public delegate void Delegate_Tick();
        private Delegate_Tick tickHandler = null;
		
		/// <summary>
		/// Event that fires whenever the specified interval elapses.
		/// </summary>
		public event Delegate_Tick Tick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { tickHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { tickHandler -= value; }
		}
    }
}
