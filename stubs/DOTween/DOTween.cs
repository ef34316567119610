// Stand-in for the DOTween library, which no package registry serves. ShopManager names its
// namespace and calls none of it, so the namespace alone is kept.
namespace DG.Tweening { }
