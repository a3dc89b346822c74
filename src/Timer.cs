/*
 * Polled interval timer in real milliseconds. GetUpdate returns true once a tick has passed, then
 * restarts counting from that poll.
 */
using UnityEngine;

public class Timer {

    float   m_Time;
    float   m_Tick;

	public Timer(float Tick) {
        m_Tick = Tick;
        m_Time = Time.realtimeSinceStartup * 1000;
	}

    public bool GetUpdate() {
        if((Time.realtimeSinceStartup * 1000) - m_Time >= m_Tick) {
            m_Time = Time.realtimeSinceStartup * 1000;
            return true;
        }
        return false;
    }

    public void SetTick(float Tick) {
        // In milliseconds, as the constructor's tick.
        m_Tick = Tick;
    }
}
