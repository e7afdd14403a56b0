/*
 * Declares an internal class with only an empty constructor and no state.
 */
namespace MiroVel.Model.Image
{
    internal class ImageProcess
    {
        public ImageProcess() { }
    }
}
