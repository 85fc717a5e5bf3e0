/*
 * Stand-in for the Windows iphlpapi.dll GetAdaptersInfo, built with gcc into libiphlpapi.so beside
 * the program, where Mono finds it for DllImport("iphlpapi.dll"). It lists this machine's network
 * interfaces but loopback, as Windows does, with their hardware addresses (from getifaddrs,
 * AF_PACKET) and their IPv4 address and mask, in the IP_ADAPTER_INFO layout that
 * Mibedor.ICE.MFC.Services.UserOptions declares: pointers of the platform's size, Int32 leases,
 * and the buffer length passed as a 64-bit integer. As on Windows, a buffer that is too small gives
 * ERROR_BUFFER_OVERFLOW and the full size needed, and no adapter gives ERROR_NO_DATA.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <net/if_arp.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <netpacket/packet.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232
#define MAX_ADAPTER_NAME_LENGTH 256
#define MAX_ADAPTER_DESCRIPTION_LENGTH 128
#define MAX_ADAPTER_ADDRESS_LENGTH 8
#define MIB_IF_TYPE_OTHER 1
#define MIB_IF_TYPE_ETHERNET 6
#define MIB_IF_TYPE_PPP 23

typedef struct {
    char String[16];
} IP_ADDRESS_STRING;

typedef struct _IP_ADDR_STRING {
    struct _IP_ADDR_STRING *Next;
    IP_ADDRESS_STRING IpAddress;
    IP_ADDRESS_STRING IpMask;
    int32_t Context;
} IP_ADDR_STRING;

typedef struct _IP_ADAPTER_INFO {
    struct _IP_ADAPTER_INFO *Next;
    int32_t ComboIndex;
    char AdapterName[MAX_ADAPTER_NAME_LENGTH + 4];
    char AdapterDescription[MAX_ADAPTER_DESCRIPTION_LENGTH + 4];
    uint32_t AddressLength;
    uint8_t Address[MAX_ADAPTER_ADDRESS_LENGTH];
    int32_t Index;
    uint32_t Type;
    uint32_t DhcpEnabled;
    IP_ADDR_STRING *CurrentIpAddress;
    IP_ADDR_STRING IpAddressList;
    IP_ADDR_STRING GatewayList;
    IP_ADDR_STRING DhcpServer;
    int32_t HaveWins;
    IP_ADDR_STRING PrimaryWinsServer;
    IP_ADDR_STRING SecondaryWinsServer;
    int32_t LeaseObtained;
    int32_t LeaseExpires;
} IP_ADAPTER_INFO;

static uint32_t adapter_type(unsigned short hatype)
{
    switch (hatype) {
    case ARPHRD_ETHER:
        return MIB_IF_TYPE_ETHERNET;
    case ARPHRD_PPP:
        return MIB_IF_TYPE_PPP;
    default:
        return MIB_IF_TYPE_OTHER;
    }
}

/* A link-level entry of an interface other than loopback. */
static int is_adapter(struct ifaddrs *ifa)
{
    return ifa->ifa_addr != NULL && ifa->ifa_addr->sa_family == AF_PACKET
        && ((struct sockaddr_ll *)ifa->ifa_addr)->sll_hatype != ARPHRD_LOOPBACK;
}

/* The first IPv4 address and mask of the named interface, "0.0.0.0" when it has none. */
static void ipv4_of(struct ifaddrs *list, const char *name, IP_ADDR_STRING *out)
{
    struct ifaddrs *ifa;
    strcpy(out->IpAddress.String, "0.0.0.0");
    strcpy(out->IpMask.String, "0.0.0.0");
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next) {
        if (ifa->ifa_addr == NULL || ifa->ifa_addr->sa_family != AF_INET || strcmp(ifa->ifa_name, name) != 0)
            continue;
        inet_ntop(AF_INET, &((struct sockaddr_in *)ifa->ifa_addr)->sin_addr, out->IpAddress.String, sizeof out->IpAddress.String);
        if (ifa->ifa_netmask != NULL)
            inet_ntop(AF_INET, &((struct sockaddr_in *)ifa->ifa_netmask)->sin_addr, out->IpMask.String, sizeof out->IpMask.String);
        return;
    }
}

int GetAdaptersInfo(IP_ADAPTER_INFO *pAdapterInfo, int64_t *pOutBufLen)
{
    struct ifaddrs *list, *ifa;
    int64_t count = 0, i = 0;

    if (pOutBufLen == NULL)
        return ERROR_INVALID_PARAMETER;
    if (getifaddrs(&list) != 0)
        return ERROR_NO_DATA;
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next)
        if (is_adapter(ifa))
            count++;
    if (count == 0) {
        freeifaddrs(list);
        return ERROR_NO_DATA;
    }
    if (pAdapterInfo == NULL || *pOutBufLen < count * (int64_t)sizeof(IP_ADAPTER_INFO)) {
        *pOutBufLen = count * (int64_t)sizeof(IP_ADAPTER_INFO);
        freeifaddrs(list);
        return ERROR_BUFFER_OVERFLOW;
    }

    memset(pAdapterInfo, 0, count * sizeof(IP_ADAPTER_INFO));
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next) {
        struct sockaddr_ll *ll = (struct sockaddr_ll *)ifa->ifa_addr;
        IP_ADAPTER_INFO *info = &pAdapterInfo[i];
        if (!is_adapter(ifa))
            continue;
        info->Next = (i + 1 < count) ? &pAdapterInfo[i + 1] : NULL;
        info->ComboIndex = ll->sll_ifindex;
        info->Index = ll->sll_ifindex;
        snprintf(info->AdapterName, sizeof info->AdapterName, "%s", ifa->ifa_name);
        snprintf(info->AdapterDescription, sizeof info->AdapterDescription, "%s", ifa->ifa_name);
        info->AddressLength = ll->sll_halen > MAX_ADAPTER_ADDRESS_LENGTH ? MAX_ADAPTER_ADDRESS_LENGTH : ll->sll_halen;
        memcpy(info->Address, ll->sll_addr, info->AddressLength);
        info->Type = adapter_type(ll->sll_hatype);
        ipv4_of(list, ifa->ifa_name, &info->IpAddressList);
        info->CurrentIpAddress = &info->IpAddressList;
        strcpy(info->GatewayList.IpAddress.String, "0.0.0.0");
        strcpy(info->GatewayList.IpMask.String, "0.0.0.0");
        i++;
    }
    freeifaddrs(list);
    return ERROR_SUCCESS;
}
