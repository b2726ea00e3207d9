/*
 * Labels the three states a recorder can be in.
 */
namespace Moments {
    public enum RecorderState {
        Recording,
        Paused,
        PreProcessing
    }
}
