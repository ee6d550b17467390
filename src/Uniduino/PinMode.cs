/*
 * Pin-mode codes numbered 0 to 6, each backed by an int.
 */
namespace Uniduino
{
    public enum PinMode : int
    {
        INPUT = 0,
        OUTPUT = 1,
        ANALOG = 2,
        PWM = 3,
        SERVO = 4,
        SHIFT = 5,
        I2C = 6,
    }
}
