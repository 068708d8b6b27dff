/*
 * Contract for objects exposing a Name plus Init and Destroy calls.
 */
namespace Game.Core
{
    public interface IObject
    {
        string Name { get; }
        void Init();
        void Destroy();
    }
}
