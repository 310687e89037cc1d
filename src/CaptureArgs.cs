using System;
using OutlookCommon.Activity_Capture_IO;

namespace OutlookCommon {
    public class CaptureArgs : EventArgs {
        // With no company chosen the ids are 0, so the capture runs without a company.
        public CaptureArgs() : this(new MyReturnType()) {
        }

        public CaptureArgs(MyReturnType companyAndContact) {
            CompanyAndContact = companyAndContact;
        }

        public MyReturnType CompanyAndContact { get; private set; }
    }
}
