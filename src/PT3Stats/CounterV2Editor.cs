using System.Windows.Forms;

namespace PT3Stats
{
    public partial class CounterV2Editor : Form
    {
        public static sbyte masking_char = (sbyte)'*';

        /// <summary>
        /// Owns a native counter config from Module1.@new; it is released only through arm() when
        /// the form is disposed.
        /// </summary>
        unsafe public CounterV2Editor()
        {
            try
            {
                InitializeComponent();
                TopMost = true;

                /* Allocate and initialize a native << counter config >> structure. */
                CounterV2* mem = (CounterV2*)Module1.@new(92u);
                try
                {
                    // If adv throws, conf was never assigned, so the raw block is deleted here to
                    // avoid leaking it.
                    this.conf = (mem != null) ? Module1.adv(mem) : null;
                }
                catch
                {
                    Module1.delete(mem);
                    throw;
                }
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        void updateConfig()
        {
            throw new System.NotImplementedException("issue 7: V2 counters");
        }
        unsafe void arm()
        {
            if (components != null)
                components.Dispose();
            // conf may be null when allocation returned null; this code does not guard that case
            // itself.
            Module1.delete(conf);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    arm();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
