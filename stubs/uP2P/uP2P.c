/*
 * Stand-in for the native uP2P library (Steam lobbies, peer-to-peer messaging and the licence check)
 * that 001_BlitNet/src/BlitNet/uP2P/uP2P.cs loads as "uP2P.dll". The Steam client is not here:
 * the licence check always refuses, lobbies cannot be made or joined, there are no peers,
 * packets are built and then go nowhere, and the stats calls do nothing. This machine is the only
 * member of its lobby, so the lobby's gamepad slots are all its own: a take is granted the lowest
 * free slot (or the slot the key holds) and a drop frees it, each answered through its hook
 * (4 take, 5 drop) on the next poll, as a lobby answers.
 */
#include <stdbool.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void (*libuP2P_bool_func)(void *payload, bool ok);
typedef uint64_t (*libuP2P_call_func)(void *payload, void *buffer, uint64_t size, uint64_t *author);

#define MAX_PACKET 65536

static uint8_t packet[MAX_PACKET];
static uint32_t packetSize;
static uint64_t peerList[1];           /* zero-terminated list of peers: empty */
static uint32_t traffic[7];            /* byte counters that uP2P.info() exposes */
static uint16_t currentPart;

#define MAX_HOOKS 8
#define MAX_SLOTS 8
#define MAX_ANSWERS 32

static struct { libuP2P_call_func callback; void *data; } hooks[MAX_HOOKS];
static int16_t slotKeys[MAX_SLOTS] = { -1, -1, -1, -1, -1, -1, -1, -1 };  /* the key holding each slot, -1 free */
static uint64_t slotCount = 4;
static struct { uint8_t eventId; uint8_t key; uint64_t gamepad; } answers[MAX_ANSWERS];
static int answerCount;

uint64_t libuP2P_call(void) { return 0; }
uint64_t libuP2P_self(void) { return 0; }
uint64_t libuP2P_host(void) { return 0; }
void *libuP2P_list(void) { return peerList; }
uint32_t libuP2P_fcnt(void) { return 0; }

void libuP2P_make(void) { packetSize = 0; }

void libuP2P_data(const uint8_t *data, uint32_t start, uint16_t count)
{
    if (packetSize + count > MAX_PACKET)
        count = (uint16_t)(MAX_PACKET - packetSize);
    memcpy(packet + packetSize, data + start, count);
    packetSize += count;
}

/* With no peers a packet reaches nobody: it is counted as sent and dropped. */
static void flushPacket(void)
{
    traffic[0] += packetSize;
    traffic[1] += packetSize;
    packetSize = 0;
}

void libuP2P_send(uint8_t mode, uint64_t peer, void *unused) { (void)mode; (void)peer; (void)unused; flushPacket(); }
void libuP2P_mesh(uint8_t channel, bool self) { (void)channel; (void)self; flushPacket(); }
void libuP2P_poll(float delta, bool read, bool send) { (void)delta; (void)read; (void)send; }

/* No peer ever sends a message or joins; this machine's takes and drops are answered through their hooks. */
void libuP2P_hook(uint8_t eventId, libuP2P_call_func callback, void *data)
{
    if (eventId < MAX_HOOKS)
    {
        hooks[eventId].callback = callback;
        hooks[eventId].data = data;
    }
}

static void answer(uint8_t eventId, uint8_t key, uint64_t gamepad)
{
    if (answerCount < MAX_ANSWERS)
    {
        answers[answerCount].eventId = eventId;
        answers[answerCount].key = key;
        answers[answerCount].gamepad = gamepad;
        answerCount++;
    }
}

/* Calls the hooks of the answers given since the last poll: ppad (the key) as the buffer, the slot as the size. */
static void deliverAnswers(void)
{
    for (int i = 0; i < answerCount; i++)
    {
        uint64_t author = libuP2P_self();
        if (hooks[answers[i].eventId].callback != NULL)
            hooks[answers[i].eventId].callback(hooks[answers[i].eventId].data, (void *)(uintptr_t)answers[i].key, answers[i].gamepad, &author);
    }
    answerCount = 0;
}

void libuP2P_drop(uint64_t gamepad)
{
    if (gamepad < slotCount && slotKeys[gamepad] >= 0)
    {
        answer(5, (uint8_t)slotKeys[gamepad], gamepad);
        slotKeys[gamepad] = -1;
    }
}

/* A local lobby of that many players: every slot free. */
void libuP2P_fake(uint64_t players)
{
    slotCount = players < MAX_SLOTS ? players : MAX_SLOTS;
    for (int i = 0; i < MAX_SLOTS; i++)
        slotKeys[i] = -1;
}

/* Grants the slot the key holds, else the lowest free one; with every slot taken there is no answer. */
void libuP2P_take(uint8_t key)
{
    uint64_t slot = slotCount;
    for (uint64_t i = 0; i < slotCount; i++)
    {
        if (slotKeys[i] == key)
        {
            slot = i;
            break;
        }
        if (slotKeys[i] < 0 && slot == slotCount)
            slot = i;
    }
    if (slot < slotCount)
    {
        slotKeys[slot] = key;
        answer(4, key, slot);
    }
}

uint64_t libuP2P_peer(uint64_t gamepad) { (void)gamepad; return 0; }
void libuP2P_kick(uint64_t peer) { (void)peer; }
bool libuP2P_tout(float seconds) { (void)seconds; return false; }

/* With no peers, every peer has reached every sync point. */
bool libuP2P_sync_read(uint8_t id) { (void)id; return true; }
void libuP2P_sync_send(uint8_t id) { (void)id; }
void libuP2P_sync_zero(uint8_t id) { (void)id; }

void libuP2P_hide(bool block) { (void)block; }
/* Only a peer that left is disconnected: every gamepad is this machine's (libuP2P_peer), which never is. */
bool libuP2P_dced(uint64_t peer) { return peer != libuP2P_self(); }
void libuP2P_part(uint16_t part) { currentPart = part; }
uint16_t libuP2P_part_read(void) { return currentPart; }
void *libuP2P_info(void) { return traffic; }

void libuP2P_liaison_lure(uint8_t gamepad) { (void)gamepad; }
void libuP2P_liaison_exit(void) { }
void libuP2P_liaison_poll(float delta, bool read, bool send) { (void)delta; (void)read; (void)send; deliverAnswers(); }
void libuP2P_liaison_fast(libuP2P_bool_func callback, void *payload) { callback(payload, false); }
bool libuP2P_liaison_auth(uint64_t peer) { (void)peer; return false; }

/* The licence check: the client is absent, so the licence always refuses. */
bool libuP2P_liaison_init(void) { return false; }

void libuP2P_liaison_make(const char *name, uint8_t length, uint8_t players, bool hide, libuP2P_bool_func callback, void *payload)
{
    (void)name; (void)length; (void)players; (void)hide;
    callback(payload, false);
}

void libuP2P_liaison_join(uint64_t room, libuP2P_bool_func callback, void *payload)
{
    (void)room;
    callback(payload, false);
}

void libuP2P_liaison_quit(void) { }

void libuP2P_persona_rich(const char *key, const char *presence) { (void)key; (void)presence; }

/* The marshaller frees a returned string, so it is handed over on the heap. */
char *libuP2P_persona_name(uint64_t id) { (void)id; return strdup(""); }

void libuP2P_persona_irep(const char *stat, int value) { (void)stat; (void)value; }
void libuP2P_persona_imax(const char *stat, int value) { (void)stat; (void)value; }
void libuP2P_persona_iadd(const char *stat, int value) { (void)stat; (void)value; }
void libuP2P_persona_frep(const char *stat, float value) { (void)stat; (void)value; }
void libuP2P_persona_fmax(const char *stat, float value) { (void)stat; (void)value; }
void libuP2P_persona_fadd(const char *stat, float value) { (void)stat; (void)value; }
void libuP2P_persona_save(void) { }
