using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlatformTests
	{
		[Fact]
		public void PurchasesStayUnpaidUntilTheTestPaysTheStore()
		{
			int liCalls = 0;
			ExternalInterfaceHandler.RequestCallBack lCallBack = (reqType, requestedId, receivedStatus) => liCalls++;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", lCallBack);
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "0", lCallBack);
			Assert.Equal(0, liCalls);
			Assert.Contains("InAppConsumable 1 unpaid", NativePlatform.requests);
			Assert.Contains("InAppNonConsumable 0 unpaid", NativePlatform.requests);

			NativePlatform.storePaid = true;
			try
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", lCallBack);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "0", lCallBack);
			}
			finally
			{
				NativePlatform.storePaid = false;
			}
			Assert.Equal(2, liCalls);
		}

		[Fact]
		public void SavedDataIsReadBackFromItsFile()
		{
			string lDir = Directory.CreateTempSubdirectory().FullName;
			string lSave = Path.Combine(lDir, "save.prefs");
			string lOther = Path.Combine(lDir, "other.prefs");
			string lPrevPath = PlayerPrefs.filePath;
			try
			{
				PlayerPrefs.filePath = lSave;
				DataHandlerScript.SetData("TotalCoinsAvailable", 1234);
				DataHandlerScript.SetData("ShieldPowerUpReducer", 0.006f);
				PlayerPrefs.Save();

				// Another file: the values are not just held in memory.
				PlayerPrefs.filePath = lOther;
				Assert.Equal(0, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));

				PlayerPrefs.filePath = lSave;
				Assert.Equal(1234, DataHandlerScript.GetDataInt("TotalCoinsAvailable"));
				Assert.Equal(0.006f, DataHandlerScript.GetDataFloat("ShieldPowerUpReducer"));
			}
			finally
			{
				PlayerPrefs.filePath = lPrevPath;
				Directory.Delete(lDir, true);
			}
		}
	}
}
