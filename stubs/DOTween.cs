// Stand-in for the outside tweening library: MovingMessgae imports the namespace and calls nothing in it.
namespace DG.Tweening { }
