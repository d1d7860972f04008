using System;

/// <summary>
/// The callbacks of one rewarded-video request, kept by AndroidUtil.callPay until the host answers.
/// </summary>
class WatchingVedio
{
    public Action _mPlayFailure;
    public Action _mPlaySuccess;

    public WatchingVedio(Action failure, Action success)
    {
        _mPlayFailure = failure;
        _mPlaySuccess = success;
    }
}
