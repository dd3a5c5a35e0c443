/*
 * Holds a slot number and whether it is fixed, and is notified when a slot is occupied or
 * released.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IDeviceInterfaceNodeContainer
{
    int SlotNumber { get; }
    bool IsSlotNumberFixed { get; }

    void NotifyOnSlotOccupied(int slotNumber);
    void NotifyOnSlotReleased(int slotNumber);
}
