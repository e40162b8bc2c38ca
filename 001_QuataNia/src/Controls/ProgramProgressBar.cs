/*
 * Subclass of the Xamarin.Forms ProgressBar that adds no behavior of its own.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class ProgramProgressBar : ProgressBar
    {
        public ProgramProgressBar()
        {

        }
    }
}
