using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TypeCheckTests
{
    interface IMarked
    {
    }

    class MarkedFloor : Floor, IMarked
    {
    }

    [Fact]
    public void IsSameOrSubclassOfHoldsForTheTypeASubclassAndAnImplementerOnly()
    {
        var floor = new GameObject("Floor", true).AddComponent<MarkedFloor>();
        Assert.True(floor.IsSameOrSubclassOf<MarkedFloor>());
        Assert.True(floor.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.True(floor.IsSameOrSubclassOf<IMarked>());
        Assert.False(floor.IsSameOrSubclassOf<FloorTwo>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Floor>());
    }
}
