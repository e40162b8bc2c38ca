/*
 * Contract that opens the exercise screen for a module within a program.
 */
using QuataNia.Model;

namespace QuataNia.Services.Interfaces
{
    public interface INativeScreensNavigation
    {
        void MoveToExercisePage(Module module, Program program); 
    }
}
