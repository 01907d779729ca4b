/*
 * Splits a float number of seconds, truncated to whole seconds, into hours, minutes and seconds;
 * for example, 3725.9 gives 1:02:05.
 */
using System;

namespace TimeSpanUtils
{
  public class Converters
  {
    private static int hours;
    private static int minutes;
    private static int seconds;
    public static TimeSpan FloatToTimeSpan(float time)
    {
      hours = (int)time/3600;
      minutes = ((int)time % 3600)/60;
      seconds = (int)time % 60;
      return new TimeSpan(hours, minutes, seconds);
    }
  }
}
