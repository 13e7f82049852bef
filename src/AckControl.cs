/*
 * Resends each unacknowledged message in the session's lack collection over UDP every half second,
 * until it is acknowledged or until 12 seconds have passed since its timemain. doneack only queues
 * the ID in the session's lid list. Update first drains that list and removes those entries, then
 * scans what is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityPluginForWindowsPhone;

public class AckControl : MonoBehaviour ,ackListener
{
	public  List<int> lidtimeout;

	void Start ()
	{
		lidtimeout = new List<int>();
		ShareNetWork.session.itsMessenger.setAckListener(this);
	}

	void  Update () 
	{
			while(ShareNetWork.session.lid.Count > 0)
			{
				int idremove = ShareNetWork.session.lid[0];
				ShareNetWork.session.lid.RemoveAt(0);
				ShareNetWork.session.lack.Remove(idremove);
			}

			ICollection ss =  ShareNetWork.session.lack.Values;

			foreach(Ack a in ss)
			{
				TimeSpan currentresend = DateTime.Now - a.time;

				if(currentresend.TotalSeconds > 0.5) {
					
					a.time = DateTime.Now;
					
					TimeSpan currenttimeout = DateTime.Now - a.timemain;
					if(currenttimeout.TotalSeconds < 12)
					{
						ShareNetWork.session.sendMessageUDP(a.message, 2);
					}
					else 
					{
						lidtimeout.Add(a.ID);
					}
				}
			}

			// Entries that timed out are removed after the loop instead of inside it, so the
			// values are not changed while they are being enumerated.
			while(lidtimeout.Count > 0)
			{
				int tTimeout = lidtimeout[0];
				lidtimeout.RemoveAt(0);
				ShareNetWork.session.lack.Remove(tTimeout);
			}

	}

	public virtual void doneack (int id){
		ShareNetWork.session.lid.Add(id);
	}
}
